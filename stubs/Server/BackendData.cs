// Stand-in for the app's backend: its data file, its state (play logs, login failures, captchas, follows) and the replies it computes.
// Not thread-safe: ServerApp calls it under a lock.
using System.Globalization;
using System.Net;
using System.Text.Json.Nodes;

namespace Server;

public class BackendData
{
    public record Reply(int Code, string Msg, JsonNode Result);
    record Play(string VideoID, int QuitPoint);

    // Keys of the data file that only the server reads; the rest of a content entry is the app's ContentData.
    static readonly HashSet<string> ServerKeys = new() { "type", "items", "owner", "channelId", "lockerId", "waitSeconds", "playSeconds", "formatSeconds" };

    readonly JsonObject root;
    readonly DateTime started = DateTime.Now;
    readonly Dictionary<string, List<Play>> plays = new();           // per userID, oldest first
    readonly Dictionary<string, int> failures = new();               // per passport
    readonly Dictionary<string, string> captchas = new();            // captchaKey -> code
    readonly Dictionary<string, HashSet<string>> follows = new();    // follower -> followed user ids

    public BackendData(string path)
    {
        root = JsonNode.Parse(File.ReadAllText(path)).AsObject();
    }

    static Reply Ok(JsonNode result) => new(1, "ok", result);
    static Reply Fail(int code, string msg) => new(code, msg, null);
    static string Str(Dictionary<string, string> p, string key) => p.TryGetValue(key, out var v) && v != null ? v : "";
    static int Num(Dictionary<string, string> p, string key, int dflt) => int.TryParse(Str(p, key), out int i) ? i : dflt;
    static int Int(JsonNode n) => n == null ? 0 : n.GetValue<int>();
    static string Time(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

    string Host(string key) => (string)root[key];
    IEnumerable<JsonObject> All(string key) => root[key].AsArray().Select(n => n.AsObject());
    JsonObject Content(string id) => All("contents").FirstOrDefault(c => (string)c["id"] == id);
    JsonObject User(string id) => All("users").FirstOrDefault(u => (string)u["id"] == id);
    static bool IsVideo(JsonObject c) => Int(c["type"]) is 1 or 2;
    IEnumerable<JsonObject> Videos => All("contents").Where(IsVideo);

    // Lockers, categories and albums: anything with a list of content ids.
    JsonObject Collection(string id) => All("lockers").Concat(All("categories")).Concat(All("contents"))
        .FirstOrDefault(c => (string)c["id"] == id && c["items"] != null);
    IEnumerable<JsonObject> Members(JsonObject col) => col["items"].AsArray().Select(n => Content((string)n)).Where(c => c != null);

    int PlayCount(JsonObject c) => IsVideo(c) ? Int(c["playCount"]) + plays.Values.Sum(list => list.Count(x => x.VideoID == (string)c["id"])) : 0;

    // Live status from the time since the server started: 0 before waitSeconds, 1 for playSeconds, 2 for formatSeconds, then 3.
    int Phase(JsonObject c, out int countDown, out int pastTime, out DateTime begin)
    {
        double t = (DateTime.Now - started).TotalSeconds;
        int wait = Int(c["waitSeconds"]), play = Int(c["playSeconds"]), format = Int(c["formatSeconds"]);
        begin = started.AddSeconds(wait);
        countDown = t < wait ? (int)Math.Ceiling(wait - t) : 0;
        pastTime = t < wait ? 0 : (int)(t - wait);
        return t < wait ? 0 : t < wait + play ? 1 : t < wait + play + format ? 2 : 3;
    }

    static JsonArray Stream(string url) => new(new JsonObject { ["address"] = url });

    // A self channel (type 5): a user and the plays of their videos.
    JsonObject ChannelItem(JsonObject u)
    {
        string id = (string)u["id"];
        var d = new JsonObject { ["id"] = id, ["name"] = (string)u["name"], ["playedCount"] = Videos.Where(v => (string)v["owner"] == id).Sum(PlayCount) };
        return new JsonObject { ["type"] = 5, ["data"] = d };
    }

    // A ContentItemVO: {type, lockerId, data: ContentData}. Lockers and categories have no type: they are albums (4).
    JsonObject Item(JsonObject c)
    {
        string id = (string)c["id"];
        int type = c["type"] == null ? 4 : Int(c["type"]);
        string img = Host("imageHost") + "/content/" + id;
        var d = new JsonObject();
        foreach (var kv in c)
            if (!ServerKeys.Contains(kv.Key)) d[kv.Key] = kv.Value?.DeepClone();
        d["middlePic"] ??= img + "/middle.jpg";
        d["bigPic"] ??= img + "/big.jpg";
        d["icon"] ??= img + "/icon.png";
        d["pics"] ??= new JsonObject { ["bullet_cover"] = img + "/bullet.jpg" };
        if (IsVideo(c)) d["playCount"] = PlayCount(c);
        if (c["items"] != null) d["playTotal"] = Members(c).Sum(PlayCount);
        if (type is 3 or 8)
        {
            int status = Phase(c, out int countDown, out int pastTime, out DateTime begin);
            d["countDown"] = countDown;
            if (type == 3)
            {
                d["liveStatus"] = status;
                d["pastTime"] = pastTime;
                d["beginTime"] = Time(begin);
                d["streams"] = status == 1 ? Stream(Host("liveHost") + "/live/" + id + ".m3u8")
                    : status == 3 ? Stream(Host("mediaHost") + "/replay/" + id + "/replay.mp4") : new JsonArray();
            }
            else
            {
                d["status"] = Math.Min(2, status);
                d["subtitle"] ??= begin.ToString("HH:mm", CultureInfo.InvariantCulture) + " 开唱";
                d["bgm"] ??= Host("audioHost") + "/bgm/" + id + ".mp3";
                d["pic1"] ??= img + "/pic1.jpg";
                d["pic2"] ??= img + "/pic2.jpg";
                d["pic3"] ??= img + "/pic3.jpg";
                d["streams"] = Stream(Host("liveHost") + "/livehouse/" + id + ".flv");
            }
        }
        return new JsonObject { ["type"] = type, ["lockerId"] = Int(c["lockerId"]), ["data"] = d };
    }

    // Pages count from 1 (pn), pl items a page.
    static JsonObject Page(IEnumerable<JsonObject> items, Dictionary<string, string> p, int defaultPl)
    {
        var list = items.ToList();
        int pn = Math.Max(1, Num(p, "pn", 1)), pl = Math.Max(1, Num(p, "pl", defaultPl));
        return new JsonObject { ["contents"] = new JsonArray(list.Skip((pn - 1) * pl).Take(pl).ToArray<JsonNode>()), ["total"] = list.Count };
    }

    // /discover/getLockers
    public Reply GetLockers(Dictionary<string, string> p) =>
        Ok(Page(All("lockers").Select(Item), p, 20));

    // /discover/getLockerContents and /category/getVideosOfCategory
    public Reply CollectionContents(Dictionary<string, string> p, string idKey)
    {
        var col = Collection(Str(p, idKey));
        return col == null ? Fail(2004, "内容不存在") : Ok(Page(Members(col).Select(Item), p, 4));
    }

    // /category/getCategories
    public Reply GetCategories(Dictionary<string, string> p) =>
        Ok(Page(All("categories").Where(c => Int(c["channelId"]) == Num(p, "channelId", 0)).Select(Item), p, 20));

    // /recommand/recommandonly/sortedByVv
    public Reply SortedByVv(Dictionary<string, string> p) => Ok(Page(Videos.OrderByDescending(PlayCount).Select(Item), p, 20));

    // /discover/getBullets
    public Reply GetBullets(Dictionary<string, string> p)
    {
        var items = root["bullets"].AsArray().Select(n => Content((string)n)).Where(c => c != null).Select(Item).ToArray<JsonNode>();
        return Ok(new JsonObject { ["contents"] = new JsonArray(items) });
    }

    // /video/getPreviews: sheets of 10x10 frames, sectiontime seconds apart.
    public Reply GetPreviews(Dictionary<string, string> p)
    {
        var c = Content(Str(p, "videoID"));
        if (c == null || !IsVideo(c)) return Fail(2004, "视频不存在");
        int section = Int(root["previewSectionTime"]);
        int sheets = Math.Max(1, (int)Math.Ceiling(c["duration"].GetValue<double>() / (section * 100)));
        string img = Host("imageHost") + "/previews/" + (string)c["id"] + "/";
        var urls = Enumerable.Range(0, sheets).Select(i => (JsonNode)(img + i + ".jpg")).ToArray();
        return Ok(new JsonObject { ["sectiontime"] = section, ["previews"] = new JsonArray(urls) });
    }

    // /playlog/playVideo
    public Reply PlayVideo(Dictionary<string, string> p)
    {
        string user = Str(p, "userID"), vid = Str(p, "videoID");
        if (Content(vid) == null) return Fail(2004, "视频不存在");
        if (!plays.TryGetValue(user, out var list)) plays[user] = list = new List<Play>();
        list.Add(new Play(vid, Num(p, "quitPoint", 0)));
        Console.WriteLine($"[server] play log: user '{user}' video {vid}, {Str(p, "seconds")} s, {Str(p, "percent")}");
        return Ok(new JsonObject { ["videoID"] = vid });
    }

    // /playlog/latest: the user's history, latest first, one entry a video.
    public Reply PlayLogLatest(Dictionary<string, string> p)
    {
        var ids = plays.TryGetValue(Str(p, "userID"), out var list) ? list.Select(x => x.VideoID).Reverse().Distinct().ToList() : new List<string>();
        return Ok(Page(ids.Select(Content).Where(c => c != null).Select(Item), p, 50));
    }

    // /playlog/findLastQuit
    public Reply LastQuit(Dictionary<string, string> p)
    {
        string vid = Str(p, "videoID");
        var last = plays.TryGetValue(Str(p, "userID"), out var list) ? list.LastOrDefault(x => x.VideoID == vid) : null;
        return Ok(new JsonObject { ["quitPoint"] = last?.QuitPoint ?? 0 });
    }

    // /playlog/exposedVideo: nothing reads the exposures back.
    public Reply Exposed(Dictionary<string, string> p) => Ok(null);

    // /recommand/recommandonly/next and /previous: the neighbour in the category (or all videos), wrapping round.
    public Reply Neighbour(Dictionary<string, string> p, int step)
    {
        var col = Num(p, "categoryID", -1) == -1 ? null : Collection(Str(p, "categoryID"));
        var list = (col != null ? Members(col) : All("contents")).Where(IsVideo).ToList();
        if (list.Count == 0) return Fail(2004, "没有可播放的视频");
        int i = list.FindIndex(c => (string)c["id"] == Str(p, "videoID"));
        return Ok(Item(list[i < 0 ? 0 : (i + step + list.Count) % list.Count]));
    }

    // /video/getPlayUrl: the play URL of an externally stored video for the chosen stream.
    public Reply GetPlayUrl(Dictionary<string, string> p)
    {
        var c = Content(Str(p, "vid"));
        if (c == null || !IsVideo(c)) return Fail(2004, "视频不存在");
        string file = Str(p, "encodingType") + "_" + Str(p, "transcodingType") + "_" + Str(p, "sharding");
        return Ok(new JsonObject { ["url"] = Host("mediaHost") + "/v/" + (string)c["id"] + "/ali_" + file + ".mp4" });
    }

    // http://play-api.example/common/v5/play: {data} = AES of the PlayInfo that GetVideoPath reads.
    public string PlayApi(Dictionary<string, string> p, IPAddress client)
    {
        var c = Content(Str(p, "id"));
        if (c == null || !IsVideo(c)) return new JsonObject { ["e"] = new JsonObject { ["code"] = -6001, ["desc"] = "video not found" } }.ToJsonString();
        string id = (string)c["id"];
        byte[] ip = (client ?? IPAddress.Loopback).MapToIPv4().GetAddressBytes();
        var info = new JsonObject
        {
            ["videoid"] = id,
            ["sid_data"] = new JsonObject
            {
                ["sid"] = Codec.Md5(id + DateTime.Now.Ticks).Substring(0, 16), ["token"] = Codec.Md5(Str(p, "_t_") + id).Substring(0, 8),
                ["oip"] = ((long)ip[0] << 24 | (long)ip[1] << 16 | (long)ip[2] << 8 | ip[3]).ToString(CultureInfo.InvariantCulture),
            },
            // the app asks for mp4 only
            ["results"] = new JsonObject { ["mp4"] = new JsonArray(new JsonObject { ["url"] = Host("mediaHost") + "/v/" + id + "/mp4.mp4", ["fileid"] = id + "_mp4_0" }) },
        };
        return new JsonObject { ["data"] = Codec.AesEncrypt(info.ToJsonString(ServerApp.Json)) }.ToJsonString(ServerApp.Json);
    }

    JsonObject Live(Dictionary<string, string> p, string key, int type)
    {
        var c = Content(Str(p, key));
        return c != null && Int(c["type"]) == type ? c : null;
    }

    // /live/detail
    public Reply LiveDetail(Dictionary<string, string> p)
    {
        var c = Live(p, "zid", 3);
        return c == null ? Fail(2004, "直播不存在") : Ok(Item(c));
    }

    // /live/stream, /playlog/playLive and /livehouse/report: the show's id (the app reads nothing of these replies).
    public Reply LiveReport(Dictionary<string, string> p, string key, int type)
    {
        var c = Live(p, key, type);
        return c == null ? Fail(2004, "直播不存在") : Ok(new JsonObject { ["id"] = (string)c["id"] });
    }

    // /livehouse/findNewest: the first live house not yet ended, else the last one.
    public Reply LiveHouseNewest(Dictionary<string, string> p)
    {
        var houses = All("contents").Where(c => Int(c["type"]) == 8).ToList();
        if (houses.Count == 0) return Fail(2004, "暂无演出");
        var house = houses.FirstOrDefault(c => Phase(c, out _, out _, out _) < 2) ?? houses[^1];
        return Ok(Item(house));
    }

    Reply Captcha(int code, string msg)
    {
        string key = Guid.NewGuid().ToString("N"), value = Random.Shared.Next(1000, 10000).ToString();
        captchas[key] = value;
        Console.WriteLine($"[server] captcha {key}: code {value}");
        return new Reply(code, msg, new JsonObject { ["captchaKey"] = key, ["captchaData"] = Convert.ToBase64String(Codec.Png) });
    }

    // /galnetix/user/refreshCaptcha
    public Reply RefreshCaptcha(Dictionary<string, string> p) => Captcha(1, "ok");

    // /galnetix/user/login: passport DES-encrypted, password MD5; three failures ask for a captcha (2005).
    public Reply Login(Dictionary<string, string> p)
    {
        string passport;
        try { passport = Codec.DesDecrypt(Str(p, "passport").Replace(' ', '+')); }
        catch (Exception) { return Fail(2003, "账号格式错误"); }
        int fails = failures.GetValueOrDefault(passport);
        if (fails >= 3)
        {
            bool right = captchas.Remove(Str(p, "captchaKey"), out string code) && string.Equals(code, Str(p, "captchaCode"), StringComparison.OrdinalIgnoreCase);
            if (!right) return Captcha(2005, "验证码错误，请重新输入");
        }
        var user = All("users").FirstOrDefault(u => (string)u["passport"] == passport);
        if (user == null || Codec.Md5((string)user["password"]) != Str(p, "password"))
        {
            failures[passport] = ++fails;
            Console.WriteLine($"[server] login failed for {passport} ({fails})");
            return fails >= 3 ? Captcha(2005, "密码错误次数过多，请输入验证码") : Fail(2001, "账号或密码错误");
        }
        failures.Remove(passport);
        Console.WriteLine($"[server] login: {passport} is user {(string)user["id"]}");
        string img = Host("imageHost") + "/user/" + (string)user["id"];
        return Ok(new JsonObject
        {
            ["user"] = new JsonObject
            {
                ["id"] = (string)user["id"], ["name"] = (string)user["name"], ["avatar"] = img + "/avatar.png", ["avatar_large"] = img + "/avatar_large.png",
                ["description"] = (string)user["description"], ["latestPublished"] = (string)user["latestPublished"],
                ["imUsr"] = (string)user["imUsr"], ["imPwd"] = (string)user["imPwd"], ["isRecommend"] = (bool)user["isRecommend"],
            },
        });
    }

    // /subscribe/create and /subscribe/destroy (accessToken = the follower's id)
    public Reply Subscribe(Dictionary<string, string> p, bool follow)
    {
        string follower = Str(p, "accessToken"), target = Str(p, "userID");
        if (follower == "") return Fail(2006, "请先登录");
        if (User(target) == null) return Fail(2004, "用户不存在");
        if (!follows.TryGetValue(follower, out var set)) follows[follower] = set = new HashSet<string>();
        if (follow) set.Add(target); else set.Remove(target);
        return Ok(new JsonObject { ["isFocused"] = follow });
    }

    HashSet<string> Followed(string user)
    {
        return follows.TryGetValue(user, out var set) ? set : new HashSet<string>();
    }

    // /subscribe/followings?userID
    public Reply Followings(Dictionary<string, string> p)
    {
        var followed = Followed(Str(p, "userID"));
        return Ok(Page(All("users").Where(u => followed.Contains((string)u["id"])).Select(ChannelItem), p, 20));
    }

    // /recommand/recommandonly/users
    public Reply RecommendUsers(Dictionary<string, string> p) => Ok(Page(All("users").Select(ChannelItem), p, 20));

    IEnumerable<JsonObject> Recommended => Videos.Where(v => (bool?)v["isRecommended"] == true);
    IEnumerable<JsonObject> Newest(IEnumerable<JsonObject> videos) => videos.OrderByDescending(v => (string)v["published"], StringComparer.Ordinal);

    // /subscribe/allVideos?rtype&userID: videos of the followed channels; rtype=fr falls back to the recommended ones.
    public Reply AllVideos(Dictionary<string, string> p)
    {
        var followed = Followed(Str(p, "userID"));
        var videos = Newest(Videos.Where(v => followed.Contains((string)v["owner"]))).ToList();
        if (videos.Count == 0 && Str(p, "rtype") != "sr") videos = Newest(Recommended).ToList();
        return Ok(Page(videos.Select(Item), p, 20));
    }

    // /recommand/recommandonly/videos4kr
    public Reply RecommendVideos(Dictionary<string, string> p) => Ok(Page(Newest(Recommended).Select(Item), p, 20));

    // /subscribe/singleChannelVideos?userID
    public Reply ChannelVideos(Dictionary<string, string> p)
    {
        string user = Str(p, "userID");
        if (User(user) == null) return Fail(2004, "用户不存在");
        return Ok(Page(Newest(Videos.Where(v => (string)v["owner"] == user)).Select(Item), p, 20));
    }

    // Media URLs answer their duration: /v/<id>/… and /replay/<id>/… the content's, /live/… and /livehouse/… 0 (endless), /bgm/… bgmSeconds.
    public double? MediaSeconds(string path)
    {
        var seg = path.Trim('/').Split('/');
        if (seg.Length < 2) return null;
        switch (seg[0])
        {
            case "v":
            case "replay":
                return Content(seg[1])?["duration"]?.GetValue<double>();
            case "live":
            case "livehouse":
                return 0;
            case "bgm":
                return root["bgmSeconds"].GetValue<double>();
        }
        return null;
    }
}
