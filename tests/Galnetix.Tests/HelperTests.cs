using System.Collections;
using System.Diagnostics;
using LitJson;
using UnityEngine;
using Xunit;

namespace Galnetix.Tests;

// The engine's frames for in-process tests: a fresh device whose requests go to the server stand-in.
static class Frames
{
	public const float Dt = 1f / 30f;

	public static void Device()
	{
		Host.Reset();
		Host.DataPath = ExampleRun.NewDevice();
		System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy(ExampleRun.Proxy);
	}

	public static void For(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += Dt) Host.Step(Dt);
	}

	// The app as the example starts it (the scene's camera, then GalnetixApp); its Screens view.
	public static Transform App()
	{
		Device();
		new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<GalnetixScreenFadeOut>();
		new GameObject("GalnetixApp").AddComponent<GalnetixApp>();
		Run(1f);
		return GameObject.Find("Screens(Clone)").transform;
	}

	// Frames as the example runs them: each waits for the requests under way.
	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Dt)); i++)
		{
			Host.Step(Dt);
			while (Host.Pending) Thread.Sleep(1);
		}
	}

	// Frames until the condition holds (requests take wall-clock time), at most 10 s.
	public static void Until(Func<bool> done)
	{
		for (var clock = Stopwatch.StartNew(); !done() && clock.Elapsed.TotalSeconds < 10; Thread.Sleep(2)) Host.Step(Dt);
	}
}

public class HelperTests
{
	static bool Ok<T>(string msg, Func<T, bool> check)
	{
		var r = JsonMapper.ToObject<HttpResponseWithResult<T>>(HttpAPIManager.DesDecryptFromServer(msg));
		return r.code == 1 && check(r.result);
	}

	static ContentItemVO Video(string id, int storeType) => new ContentItemVO { type = 1, data = new ContentData { id = id, storeType = storeType } };

	// Every request, answered by the server stand-in in the form the app reads it: CgiManager's
	// loaders where the app loads through them, else HttpAPIManager's DES-encrypted {code, msg, result},
	// the play API's AES data and the plain system time.
	[Theory]
	[InlineData("LoadCategoryData")]
	[InlineData("LoadCategoryDataOld")]
	[InlineData("LoadVideoDataByPage")]
	[InlineData("LoadVideoDataByCMS")]
	[InlineData("LoadVideoDataByVV")]
	[InlineData("GetBullets")]
	[InlineData("GetCategoriesForTest")]
	[InlineData("GetLastPlayTime")]
	[InlineData("Subscribe")]
	[InlineData("CancelSubscribe")]
	[InlineData("PlayLog")]
	[InlineData("Followings")]
	[InlineData("FollowingsNoUser")]
	[InlineData("HomePageData")]
	[InlineData("HomePageDataNoUser")]
	[InlineData("HomePageDataPaging")]
	[InlineData("HomePageDataPagingNoUser")]
	[InlineData("SubscribePageData")]
	[InlineData("SubscribePageDataNoUser")]
	[InlineData("SubscribePageDataPaging")]
	[InlineData("SubscribePageDataPagingNoUser")]
	[InlineData("RecommandPageData")]
	[InlineData("ChannelData")]
	[InlineData("ReportPlayLogPlayVideo")]
	[InlineData("GetAliPlayInfo")]
	[InlineData("GetNextVideo")]
	[InlineData("GetPreviousVideo")]
	[InlineData("GetPlayInfo")]
	[InlineData("GetSystemTime")]
	[InlineData("GetLiveStream")]
	[InlineData("GetLiveStatus")]
	[InlineData("GetLiveVideoDetail")]
	[InlineData("GetLiveHouseNewestDetail")]
	[InlineData("GetLiveHouseStatus")]
	[InlineData("LoginByPwd")]
	[InlineData("RefreshCaptcha")]
	public void Requests_AnsweredInTheFormTheAppReads(string request)
	{
		Frames.Device();
		bool? ok = null;
		string err = null;
		OnRequestDone R<T>(Func<T, bool> check) => m => ok = Ok(m, check);
		OnRequestError fail = e => err = e ?? "error";
		Func<ResultContents, bool> any = r => r.contents.Count > 0;
		var cgi = CgiManager.Instance;
		switch (request)
		{
			case "LoadCategoryData": cgi.LoadCategoryData(l => ok = l.Count == 3, fail); break;
			case "LoadCategoryDataOld": cgi.LoadCategoryDataOld(r => ok = r.total == 3, fail); break;
			case "LoadVideoDataByPage": cgi.LoadVideoDataByPage(11, r => ok = r.contents.Count == 2 && r.total == 11, fail, 4, 3); break;
			case "LoadVideoDataByCMS": cgi.LoadVideoDataByCMS(21, r => ok = any(r), fail); break;
			case "LoadVideoDataByVV": cgi.LoadVideoDataByVV(r => ok = r.contents[0].playCount >= r.contents[1].playCount, fail); break;
			case "GetBullets": cgi.GetBullets(l => ok = l.Count > 0, fail); break;
			case "GetCategoriesForTest": HttpAPIManager.GetCategoriesForTest("", "", R<ResultContents>(r => r.contents != null), fail); break;
			case "GetLastPlayTime": HttpAPIManager.GetLastPlayTime("2001", R<ResultsLastQuit>(r => r != null), fail); break;
			case "Subscribe": HttpAPIManager.Subscribe("1001", "1002", R<JsonData>(r => (bool)r["isFocused"]), fail); break;
			case "CancelSubscribe": HttpAPIManager.CancelSubscribe("1001", "1002", R<JsonData>(r => !(bool)r["isFocused"]), fail); break;
			case "PlayLog": HttpAPIManager.PlayLog("1001", R<ResultContents>(r => r.contents != null), fail); break;
			case "Followings": HttpAPIManager.Followings("1001", R<ResultContents>(r => r.contents != null), fail); break;
			case "FollowingsNoUser": HttpAPIManager.Followings("", R(any), fail); break;
			case "HomePageData": HttpAPIManager.HomePageData("1001", R(any), fail); break;
			case "HomePageDataNoUser": HttpAPIManager.HomePageData("", R(any), fail); break;
			case "HomePageDataPaging": HttpAPIManager.HomePageDataPaging("1001", 1, 2, R(any), fail); break;
			case "HomePageDataPagingNoUser": HttpAPIManager.HomePageDataPaging("", 1, 2, R(any), fail); break;
			case "SubscribePageData": HttpAPIManager.SubscribePageData("1001", R<ResultContents>(r => r.contents != null), fail); break;
			case "SubscribePageDataNoUser": HttpAPIManager.SubscribePageData("", R(any), fail); break;
			case "SubscribePageDataPaging": HttpAPIManager.SubscribePageDataPaging("1001", 1, 2, R<ResultContents>(r => r.contents != null), fail); break;
			case "SubscribePageDataPagingNoUser": HttpAPIManager.SubscribePageDataPaging("", 1, 2, R(any), fail); break;
			case "RecommandPageData": HttpAPIManager.RecommandPageData(R(any), fail, 1, 2); break;
			case "ChannelData": HttpAPIManager.ChannelData("1001", R(any), fail); break;
			case "ReportPlayLogPlayVideo": HttpAPIManager.ReportPlayLogPlayVideo("2001", 10, 0.5f, R<JsonData>(r => (string)r["videoID"] == "2001"), fail); break;
			case "GetAliPlayInfo": HttpAPIManager.GetAliPlayInfo(Video("2007", 1), R<Address>(r => r.url.EndsWith(".mp4")), fail); break;
			case "GetNextVideo": HttpAPIManager.GetNextVideo(-1, "2001", "", R<ContentItemVO>(r => r.videoID != "2001"), fail); break;
			case "GetPreviousVideo": HttpAPIManager.GetPreviousVideo(11, "2001", "", R<ContentItemVO>(r => r.videoID != "2001"), fail); break;
			case "GetPlayInfo": HttpAPIManager.GetPlayInfo("2001", m => ok = GetVideoPath.getUrl(JsonMapper.ToObject<PlayInfo>(m.TrimEnd('\0')), "mp4").Count == 1, fail); break;
			case "GetSystemTime":
				Constants.diffTime = 99999;
				HttpAPIManager.GetSystemTime(m => ok = Math.Abs(Constants.diffTime) <= 2, fail);
				break;
			case "GetLiveStream": HttpAPIManager.GetLiveStream("4001", R<JsonData>(r => (string)r["id"] == "4001"), fail); break;
			case "GetLiveStatus": HttpAPIManager.GetLiveStatus("4001", "0", "0", R<JsonData>(r => (string)r["id"] == "4001"), fail); break;
			case "GetLiveVideoDetail": HttpAPIManager.GetLiveVideoDetail("4001", R<ContentItemVO>(r => r.isLive), fail); break;
			case "GetLiveHouseNewestDetail": HttpAPIManager.GetLiveHouseNewestDetail(R<ContentItemVO>(r => r.isLiveHouse), fail); break;
			case "GetLiveHouseStatus": HttpAPIManager.GetLiveHouseStatus("5001", "0", R<JsonData>(r => (string)r["id"] == "5001"), fail); break;
			case "LoginByPwd": HttpAPIManager.LoginByPwd("alice@example.com", "alice123", "", "", R<ResultsLoginInfo>(r => r.user.id == "1001"), fail); break;
			case "RefreshCaptcha": HttpAPIManager.RefreshCaptcha(R<Assets.Scripts.Core.Login.ResultsCaptcha>(r => r.captchaKey.Length > 0), fail); break;
		}
		Frames.Until(() => ok != null || err != null);
		Assert.Null(err);
		Assert.True(ok);
	}

	// CommonUtils' wording: each unit takes over at its threshold.
	[Theory]
	[InlineData("time", 3599, "59:59")]
	[InlineData("time", 3600, "1:00:00")]
	[InlineData("count", 9999, "9999次")]
	[InlineData("count", 10000, "1万次")]
	[InlineData("count", 100000000, "1亿次")]
	[InlineData("ago", 23, "23小时前")]
	[InlineData("ago", 24, "1天前")]
	[InlineData("ago", 168, "1周前")]
	[InlineData("ago", 672, "1月前")]
	[InlineData("ago", 8064, "1年前")]
	[InlineData("ago", 24192, "三年前")]
	[InlineData("since", 5, "5小时前")]
	[InlineData("duration", 3599, "时长59:59")]
	[InlineData("duration", 3600, "时长01:00:00")]
	[InlineData("short", 59, "59秒")]
	[InlineData("short", 60, "1分")]
	[InlineData("short", 3600, "1小时")]
	[InlineData("short", 86400, "1天")]
	[InlineData("full", 90061, "1天1小时1分1秒")]
	public void Wording_Thresholds(string kind, long n, string expected)
	{
		string got = kind switch
		{
			"time" => CommonUtils.formatTime((int)n),
			"count" => CommonUtils.getCountFormat(n),
			"ago" => CommonUtils.TimeAgoOutput((int)n),
			"since" => CommonUtils.transformTimeAgo(DateTime.Now.AddHours(-n).ToString("yyyy-MM-dd HH:mm:ss")),
			"duration" => CommonUtils.getVideoDuration(n),
			"short" => CommonUtils.formatToSpritTime(n),
			_ => CommonUtils.formatToFullTime(n),
		};
		Assert.Equal(expected, got);
	}

	// ContentItemVO's wording: counts switch to 万 and 亿, the countdown rounds minutes up and shows days alone.
	[Theory]
	[InlineData("play", 10000, "10000")]
	[InlineData("play", 25000, "2.5万")]
	[InlineData("play", 150000000, "1.5亿")]
	[InlineData("online", 9999, "9999人在看")]
	[InlineData("online", 25000, "2.5万人在看")]
	[InlineData("online", 200000000, "2.0亿人在看")]
	[InlineData("countdown", 59, "1分钟后")]
	[InlineData("countdown", 3725, "1小时3分钟后")]
	[InlineData("countdown", 90000, "1天后")]
	public void ItemWording(string kind, int n, string expected)
	{
		var vo = new ContentItemVO { type = 1, data = new ContentData { playCount = n, onlineCount = n, countDown = n } };
		Assert.Equal(expected, kind == "play" ? vo.PlayCountWording() : kind == "online" ? vo.OnlineCountWording() : vo.CountDownWording());
	}

	// A video handed over by the Android side: panoramas play as movies, the URL is unescaped, no category is -1;
	// its login info sets the user from the user JSON, and an empty guid falls back to the device's; after a
	// logout, a login by id alone shows no profile of the user before.
	[Fact]
	public void NativeHandover_VideoAndLogin()
	{
		var vo = new ContentItemVO();
		vo.translateAndroidModel(new NativeVideoModel { transcodingType = 3, videoID = "v9", videoTitle = "t", realUrl = "http:\\/\\/m\\/a.mp4", isLocal = true });
		Assert.True(vo.isMovie);
		Assert.Equal(("v9", "http://m/a.mp4", -1, true), (vo.data.id, vo.data.urlFromNative, vo.data.categoryIdFromNative, vo.data.isFromNative));
		Frames.Device();
		GalnetixUserManager.Instance.SetLoginInfo(true, "{\"id\":\"1002\",\"name\":\"Bob\"}", null, "");
		Assert.Equal(("1002", SystemInfo.deviceUniqueIdentifier), (GalnetixUserManager.Instance.userId, GalnetixUserManager.Instance.guid));
		GalnetixUserManager.Instance.Logout();
		GalnetixUserManager.Instance.SetLoginInfo(true, null, "1001", "");
		Assert.NotEqual("Bob", GalnetixUserManager.Instance.GetCurrentUser().name);
		GalnetixUserManager.Instance.SetLoginInfo(false, null, null, null);
	}

	// DES with the key the server holds: the app's passport reads back on the server, the server's replies in the app;
	// a key longer than 8 characters works both ways.
	[Fact]
	public void Des_RoundTripsWithTheServersKey()
	{
		const string text = "alice@example.com 中文";
		Assert.Equal(text, Server.Codec.DesDecrypt(HttpAPIManager.DesEncrypt(text)));
		Assert.Equal(text, HttpAPIManager.DesDecryptFromServer(Server.Codec.DesEncrypt(text)));
		Assert.Equal(text, CommonUtils.DesDecrypt(CommonUtils.DesEncrypt(text, "gx8deskk-longer"), "gx8deskk-longer"));
	}

	// gtk: MD5 of the values in ordinal order (digits, capitals, small letters), whatever the keys' order;
	// the play API's sign joins its parts with colons.
	[Fact]
	public void Md5_GtkSortsOrdinallyAndPlaySignJoinsWithColons()
	{
		var ps = new Dictionary<string, string> { ["a"] = "b", ["b"] = "B", ["c"] = "9", ["d"] = "10" };
		Assert.Equal("970affcde3a88507170a26f812f0373c", HttpAPIManager.ComputeGtk(ps));
		Assert.Equal("8306b93420c16ff6b41df8ef7bc8b9d5", CommonUtils.ComputeMd5("GET", "/common/v5/play", "1", "s"));
	}

	// GetVideoPath.getUrl: the asked format's addresses, else m3u8_mp4, m3u8, m3u8_flv in turn (unknown
	// formats ask hd2); mp4, hd2 and flvhd sign ep with the file id, the others and the m3u8 fallbacks with the video id.
	[Theory]
	[InlineData("mp4", "mp4 m3u8", "mp4", "mp4-f")]
	[InlineData("m3u8", "m3u8 m3u8_mp4", "m3u8", "v1")]
	[InlineData("xyz", "hd2 mp4", "hd2", "v1")]
	[InlineData("hd2", "m3u8 m3u8_flv", "m3u8", "v1")]
	[InlineData("flvhd", "m3u8_flv", "m3u8_flv", "v1")]
	[InlineData("mp4", "hd2", null, null)]
	[InlineData("mp4", null, null, null)]
	public void GetVideoPath_FallsBackInTurn(string format, string present, string used, string signedWith)
	{
		var info = new PlayInfo { videoid = "v1", sid_data = new PlayInfoSid { sid = "s", token = "t", oip = "1" } };
		if (present != null)
		{
			info.results = new PlayInfoResults();
			foreach (string f in present.Split(' '))
				typeof(PlayInfoResults).GetField(f).SetValue(info.results, new List<Address> { new Address { url = "http://m/" + f, fileid = f + "-f" } });
		}
		List<string> urls = GetVideoPath.getUrl(info, format);
		if (used == null)
			Assert.Empty(urls);
		else
			Assert.StartsWith("http://m/" + used + "?ep=" + Uri.EscapeDataString(AESHelper.AESEncrypt("s_" + signedWith + "_t")) + "&sid=s&token=t", Assert.Single(urls));
	}

	// GalnetixPreviewsManager: once a video's previews load, a time gives its sheet and its cell in the
	// 10x10 grid; another video, a time past the last sheet or a next video whose previews have not
	// come yet gives (0,0) and leaves the url.
	[Fact]
	public void Previews_GiveTheSheetAndCellOfATime()
	{
		Frames.Device();
		var previews = GalnetixPreviewsManager.Instance;
		previews.InitWithVideoID("2001");
		Frames.Until(() => previews.initialized);
		string url = "none";
		Assert.Equal(new Vector2(5, 4), previews.GetPostionForPreviewsOfVideo("2001", 45, ref url));
		Assert.EndsWith("/previews/2001/0.jpg", url);
		url = "none";
		Assert.Equal(Vector2.zero, previews.GetPostionForPreviewsOfVideo("2002", 45, ref url));
		Assert.Equal(Vector2.zero, previews.GetPostionForPreviewsOfVideo("2001", 100, ref url));
		previews.InitWithVideoID("2002");
		Assert.Equal(Vector2.zero, previews.GetPostionForPreviewsOfVideo("2002", 45, ref url));
		Assert.Equal("none", url);
	}

	// Galnetix.Event: each listener of a message gets its arguments until removed; other messages reach none.
	[Fact]
	public void Event_SendsToListenersUntilRemoved()
	{
		var got = new List<string>();
		Event.Handler a = args => got.Add("a" + args[0]), b = args => got.Add("b" + args[0]);
		Event.Listen("m", a);
		Event.Listen("m", b);
		Event.Send("m", 1);
		Event.Remove("m", a);
		Event.Send("m", 2);
		Event.Send("other", 3);
		Event.Remove("m", b);
		Event.Send("m", 4);
		Assert.Equal(new[] { "a1", "b1", "b2" }, got);
	}

	// AsyncTask: tasks queued one by one run in turn, each waiter resumes once its own task is done, and
	// a queue that ran dry starts again.
	[Fact]
	public void AsyncTask_RunsQueuedTasksOneByOne()
	{
		Frames.Device();
		var log = new List<string>();
		IEnumerator Task(string n, int frames)
		{
			log.Add(n + "<");
			for (int i = 0; i < frames; i++) yield return null;
			log.Add(n + ">");
		}
		IEnumerator Waiter(Coroutine c, string n)
		{
			yield return c;
			log.Add(n + "!");
		}
		AsyncTask.StartCoroutineEx(Waiter(AsyncTask.StartCoroutineOneByOne(Task("a", 3)), "a"));
		AsyncTask.StartCoroutineEx(Waiter(AsyncTask.StartCoroutineOneByOne(Task("b", 1)), "b"));
		Frames.For(0.5f);
		AsyncTask.StartCoroutineOneByOne(Task("c", 0));
		Frames.For(0.1f);
		int I(string s) => log.IndexOf(s);
		Assert.True(I("a<") < I("a>") && I("a>") < I("b<") && I("b<") < I("b>") && I("b>") < I("c<"), string.Join(" ", log));
		Assert.True(I("a!") > I("a>") && I("b!") > I("b>"), string.Join(" ", log));
		Assert.Contains("c>", log);
	}
}
