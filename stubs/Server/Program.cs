// Stand-in for the app's backend: Kestrel on 127.0.0.1, reached through http_proxy, answering every host the app names by path.
using System.Globalization;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

public static class ServerApp
{
    enum Sign { None, Gtk, AndroidGtk }

    internal static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // Server [port, default 8765]
    public static void Main(string[] args)
    {
        Build(args.Length > 0 ? int.Parse(args[0]) : 8765).Run();
    }

    // Port 0 picks a free port: start the app, then read it with Port(app). The data file defaults to data.json beside the program.
    public static WebApplication Build(int port, string dataPath = null)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
        var app = builder.Build();
        var data = new BackendData(dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
        app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("[server] listening on " + string.Join(", ", app.Urls)));

        Api(app, data, "/discover/getLockers", Sign.Gtk, data.GetLockers);
        Api(app, data, "/discover/getLockerContents", Sign.Gtk, p => data.CollectionContents(p, "lockerID"));
        Api(app, data, "/discover/getBullets", Sign.Gtk, data.GetBullets);
        Api(app, data, "/category/getCategories", Sign.Gtk, data.GetCategories);
        Api(app, data, "/category/getVideosOfCategory", Sign.Gtk, p => data.CollectionContents(p, "categoryID"));
        Api(app, data, "/recommand/recommandonly/sortedByVv", Sign.Gtk, data.SortedByVv);
        Api(app, data, "/recommand/recommandonly/next", Sign.Gtk, p => data.Neighbour(p, 1));
        Api(app, data, "/recommand/recommandonly/previous", Sign.Gtk, p => data.Neighbour(p, -1));
        Api(app, data, "/video/getPreviews", Sign.Gtk, data.GetPreviews);
        Api(app, data, "/video/getPlayUrl", Sign.Gtk, data.GetPlayUrl);
        Api(app, data, "/playlog/findLastQuit", Sign.Gtk, data.LastQuit);
        Api(app, data, "/playlog/playVideo", Sign.Gtk, data.PlayVideo);
        Api(app, data, "/playlog/exposedVideo", Sign.Gtk, data.Exposed);
        Api(app, data, "/playlog/latest", Sign.AndroidGtk, data.PlayLogLatest);
        Api(app, data, "/playlog/playLive", Sign.Gtk, p => data.LiveReport(p, "zid", 3));
        Api(app, data, "/live/stream", Sign.Gtk, p => data.LiveReport(p, "zid", 3));
        Api(app, data, "/live/detail", Sign.Gtk, data.LiveDetail);
        Api(app, data, "/livehouse/findNewest", Sign.Gtk, data.LiveHouseNewest);
        Api(app, data, "/livehouse/report", Sign.Gtk, p => data.LiveReport(p, "lhID", 8));
        Api(app, data, "/galnetix/user/login", Sign.Gtk, data.Login);
        Api(app, data, "/galnetix/user/refreshCaptcha", Sign.Gtk, data.RefreshCaptcha);
        Api(app, data, "/subscribe/create", Sign.None, p => data.Subscribe(p, true));
        Api(app, data, "/subscribe/destroy", Sign.None, p => data.Subscribe(p, false));
        Api(app, data, "/subscribe/followings", Sign.None, data.Followings);
        Api(app, data, "/subscribe/allVideos", Sign.None, data.AllVideos);
        Api(app, data, "/subscribe/singleChannelVideos", Sign.None, data.ChannelVideos);
        Api(app, data, "/recommand/recommandonly/users", Sign.None, data.RecommendUsers);
        Api(app, data, "/recommand/recommandonly/videos4kr", Sign.None, data.RecommendVideos);

        app.Map("/common/v5/play", async (HttpContext ctx) =>
        {
            var p = await Params(ctx.Request);
            string reply;
            lock (data) reply = data.PlayApi(p, ctx.Connection.RemoteIpAddress);
            await ctx.Response.WriteAsync(reply);
        });
        app.Map("/test/seconds", () => Results.Text(new JsonObject { ["seconds"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() }.ToJsonString()));
        app.MapFallback("{*path}", (HttpContext ctx) => Media(data, ctx.Request.Path.Value ?? ""));
        return app;
    }

    public static int Port(WebApplication app) => new Uri(app.Urls.First()).Port;

    static async Task<Dictionary<string, string>> Params(HttpRequest request)
    {
        var p = new Dictionary<string, string>();
        foreach (var q in request.Query) p[q.Key] = q.Value.ToString();
        if (request.HasFormContentType)
            foreach (var f in await request.ReadFormAsync()) p[f.Key] = f.Value.ToString();
        return p;
    }

    // Replies are Base64 DES of {code, msg, result}; a request with a wrong gtk gets 403 and code 1002.
    static void Api(WebApplication app, BackendData data, string path, Sign sign, Func<Dictionary<string, string>, BackendData.Reply> handler)
    {
        app.Map(path, async (HttpContext ctx) =>
        {
            var p = await Params(ctx.Request);
            string gtk = p.GetValueOrDefault("gtk");
            bool signed = sign switch
            {
                Sign.Gtk => gtk == Codec.Gtk(p),
                Sign.AndroidGtk => gtk != null && Codec.AndroidGtkValid(gtk),
                _ => true,
            };
            BackendData.Reply reply;
            if (signed)
                lock (data) reply = handler(p);
            else
            {
                Console.WriteLine($"[server] refused {path}: wrong gtk");
                ctx.Response.StatusCode = 403;
                reply = new BackendData.Reply(1002, "请求校验失败", null);
            }
            var body = new JsonObject { ["code"] = reply.Code, ["msg"] = reply.Msg, ["result"] = reply.Result };
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            await ctx.Response.WriteAsync(Codec.DesEncrypt(body.ToJsonString(Json)));
        });
    }

    // Images answer a 1x1 PNG; media and audio answer "duration=<seconds>".
    static IResult Media(BackendData data, string path)
    {
        string ext = Path.GetExtension(path).ToLowerInvariant();
        if (ext is ".png" or ".jpg")
            return Results.Bytes(Codec.Png, "image/png");
        double? seconds = null;
        if (ext is ".mp4" or ".m3u8" or ".flv" or ".mp3")
            lock (data) seconds = data.MediaSeconds(path);
        return seconds == null ? Results.NotFound()
            : Results.Text("duration=" + seconds.Value.ToString(CultureInfo.InvariantCulture) + "\n", "text/plain");
    }
}
