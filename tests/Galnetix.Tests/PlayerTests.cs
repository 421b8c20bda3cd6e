using System.Text.RegularExpressions;
using GalnetixPlayer;
using UnityEngine;
using WelriRex;
using Xunit;

namespace Galnetix.Tests;

public class PlayerTests : IDisposable
{
	const string Movie = "Screens(Clone)/Player/ControlMovie/VideoControlPlayPanelMovie/";
	const string Vr = "Screens(Clone)/Player/Control360/VideoControlPlayPanel360/";
	// The home opens on its second locker (3D): its Card0 is the 3D left-right movie 2002, whose next is 2003.
	const string PlayMovie = "gaze Screens(Clone)/Home/HomeCardListPanel/Card0\ntap\nwait 3\n";
	const string ToEnd = "gaze " + Movie + "seekBar 0.95 0.5\ntap\nwait 3\n";

	public PlayerTests() => Dispose();

	// The player's flags are static, as in the app: each in-process test starts and leaves them as a fresh app has them.
	public void Dispose()
	{
		GalneTixPlayerManager.PLAY_SCENE = GalneTixPlayerManager.PLAYING = GalneTixPlayerManager.LIVE_HOUSE_SCENE = false;
		GalneTixPlayerManager.PLAY_NEXT_SECENE = GalneTixPlayerManager.CLICK_NEXT_BTN = GalneTixPlayerManager.PLAY_LIVE_READY_SCENE = false;
		GalneTixPlayerManager.AUTO_PLAY_NEXT_VIDEO = true;
		GalnetixPlayerNetworkManager.NETWORK_SCENE = false;
		GlobalConfig.VRMode_GazeControl = false;
	}

	// The output from one mark to the next.
	static string Between(string output, string from, string to)
	{
		int i = output.IndexOf(from, StringComparison.Ordinal);
		Assert.True(i >= 0, from + "\n" + output);
		int j = output.IndexOf(to, i + from.Length, StringComparison.Ordinal);
		return output.Substring(i, (j < 0 ? output.Length : j) - i);
	}

	// A card plays its video on the screen of its format; a tap on empty space brings back the
	// hidden controls; pause and play; the seek bar previews the time under the gaze and seeks there;
	// a swipe seeks 10 s from where it plays; at the end the next video counts down and plays; previous;
	// each in its own scene (a movie's has the Ground); exit goes home.
	[Fact]
	public void Play_CardToScreenControlsCountdownAndExit()
	{
		string output = ExampleRun.Run(PlayMovie + "gaze " + Movie + "vrCollider\ntap\ngaze none\nswipe left\ntap\nshow\n"
			+ "gaze " + Movie + "btnPause\ntap\ngaze " + Movie + "btnPlay\ntap\ngaze " + Movie + "seekBar 0.5 0.5\nshow\n"
			+ ToEnd + "show\nwait 8\nsend Ground Probe\ngaze " + Vr + "btnLast\ntap\nwait 2\nsend Ground Probe\ngaze " + Movie + "btnExit\ntap\nwait 2\nshow\n");
		ExampleRun.InOrder(output, "=====PagePlayVideo Active", "READY http://media.vrback.example/v/2002/mp4.mp4?", "on ScreenPlane3DLR",
			"PLAYING http://media.vrback.example/v/2002/", "> swipe left", "msg.text: ", "GazeMovie: seek",
			"> show", Movie + "btnPause = ", "seekBar/textTimeFlow = 00:", "PAUSED", "GazeMovie: pause", "PLAYING", "GazeMovie: play",
			"currentPos/textCurrentPos = 00:20", "GazeMovie: seek", "END http://media.vrback.example/v/2002/",
			"NextVideoPanel/countDown = ", "秒后，继续播放", "NextVideoPanel/nextVideo = 雪山滑行", "> wait 8",
			"READY http://media.vrback.example/v/2003/", "on ScreenPlane3DUD", "PLAYING", "no object Ground", "> gaze " + Vr + "btnLast",
			"READY http://media.vrback.example/v/2002/", "Probe has no receiver", "> gaze " + Movie + "btnExit", "=====PagePlayVideo Hide",
			"STOPPED", "=====PageHomeDiscovery Active", "> show", "HomeCardListPanel/Card0/title = 海底世界");
		Assert.DoesNotContain("msg.text: 00:10/", output);
	}

	// The system pausing the app (Android's OnApplicationPause) pauses the video.
	[Fact]
	public void AppPause_PausesTheVideo()
	{
		ExampleRun.InOrder(ExampleRun.Run(PlayMovie + "send GalnetixApp OnApplicationPause true\nwait 1\n"),
			"PLAYING http://media.vrback.example/v/2002/", "> send GalnetixApp OnApplicationPause true", "PAUSED http://media.vrback.example/v/2002/");
	}

	// The movie panel's lock button hides the controls and shows the hint; a tap repeats the hint;
	// a double tap unlocks and shows the controls; back unlocks too and stays in the player.
	[Fact]
	public void Lock_HintTapRepeatsDoubleTapAndBackUnlock()
	{
		string lockView = "gaze " + Movie + "btnLockView\ntap\ngaze none\n";
		string output = ExampleRun.Run(PlayMovie + lockView + "show\nwait 2.5\nshow\ntap\nshow\ndoubletap\nshow\n" + lockView + "back\nwait 1\nshow\n");
		string hint = "Toast(Clone)/noteGo/txtMsg = 按返回键或点击下方解锁按钮可以退出锁定视角";
		string locked = Between(output, "=====PageLockScreen Active", "> wait 2.5");
		Assert.Contains(hint, locked);
		Assert.DoesNotContain(Movie, locked);
		Assert.DoesNotContain(hint, Between(output, "> wait 2.5", "> tap"));
		ExampleRun.InOrder(output, "> tap", "> show", hint, "> doubletap", "=====PageLockScreen Hide", "> show", Movie + "btnPause",
			"> back", "=====PageLockScreen Hide", "> show", Movie + "btnPause");
		Assert.DoesNotContain("PagePlayVideo Hide", output);
	}

	// Mobile data pauses the video and asks; Continue resumes (the controls then show Pause, not
	// Play). A video started on mobile data waits behind the panel and Wi-Fi starts it; on mobile data
	// again Back stops it and goes home.
	[Fact]
	public void NetworkGuard_PausesAsksContinuesResumesOnWifiAndGoesBack()
	{
		string output = ExampleRun.Run(PlayMovie + "network cellular\nshow\ngaze NetworkChangePanel(Clone)/ButtonContinue\ntap\n"
			+ "gaze none\ntap\nshow\nback\nwait 2\n" + PlayMovie + "network wifi\nnetwork cellular\ngaze NetworkChangePanel(Clone)/ButtonBack\ntap\nwait 2\n");
		ExampleRun.InOrder(output, "PLAYING http://media.vrback.example/v/2002/", "> network cellular", "show Network Panel", "PAUSED",
			"> show", "NetworkChangePanel(Clone)/ButtonContinue", "> tap", "hide Network Panel", "PLAYING", "> back", "=====PageHomeDiscovery Active",
			"> tap", "should not play", "show Network Panel", "> network wifi", "hide Network Panel", "READY http://media.vrback.example/v/2002/",
			"PLAYING", "> network cellular", "show Network Panel", "PAUSED", "> tap", "hide Network Panel", "=====PagePlayVideo Hide", "STOPPED",
			"=====PageHomeDiscovery Active");
		Assert.DoesNotContain(Movie + "btnPlay = ", ExampleRun.Shows(output)[1]);
	}

	// In the live house, opened first, Wi-Fi after mobile data hides the network panel without an error.
	[Fact]
	public void NetworkGuard_WifiAgainInTheLiveHouse()
	{
		string output = ExampleRun.Run("gaze Screens(Clone)/Home/LiveHouseEntryPanel/liveHouseEntry\ntap\nwait 1\nnetwork cellular\nnetwork wifi\n");
		ExampleRun.InOrder(output, "show Network Panel", "> network wifi", "hide Network Panel");
		Assert.DoesNotContain("Exception", output);
	}

	// A local video's length comes from the player once it has loaded the file: the controls
	// show it, and its card in the local list after it was played.
	[Fact]
	public void LocalVideo_LengthFromThePlayer()
	{
		string device = ExampleRun.NewDevice(), locals = "gaze Screens(Clone)/Home/TabPanel/btnMine\ntap\ngaze Screens(Clone)/Mine/MinePanel/btnLocalVideos\ntap\n";
		File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(device, "GalnetixData", "Movies")).FullName, "night_walk.mkv"), "duration=17");
		string output = ExampleRun.Run(locals + "gaze Screens(Clone)/Mine/HistoryCardListPanel/Card0\ntap\nwait 3\ngaze none\ntap\nshow\nback\nwait 2\n" + locals + "show\n", device);
		ExampleRun.InOrder(output, "> show", "seekBar/textDuration = 00:17", "textSubTitle = 时长00:17", "> show", "Card0/duration = 时长00:17");
	}

	// A live that waits 5 s after its server starts, plays 3 s, is ended 2 s, then has its replay.
	const string LiveData = @"{ ""imageHost"": ""http://img.x"", ""mediaHost"": ""http://media.x"", ""liveHost"": ""http://live.x"", ""audioHost"": ""http://audio.x"",
  ""users"": [], ""categories"": [], ""bullets"": [], ""lockers"": [ { ""id"": ""11"", ""name"": ""A"", ""items"": [] }, { ""id"": ""12"", ""name"": ""B"", ""items"": [""4001""] } ],
  ""contents"": [ { ""type"": 3, ""id"": ""4001"", ""name"": ""直播"", ""duration"": 60.0, ""transcodingType"": 1, ""dimensionType"": 1, ""playCount"": 12800,
    ""replayCount"": 320, ""waitSeconds"": 5, ""playSeconds"": 3, ""formatSeconds"": 2 } ] }";

	// The example against a server of its own whose live moves 0 -> 1 -> 2 -> 3 while it is open
	// (commands are fed as the server's clock moves): the countdown, then the stream with the watchers and
	// the time since it began, then the ending, then the replay (stream and replay show Pause, not Play);
	// back goes home.
	[Fact]
	public void Live_FollowsTheServersStatus()
	{
		var (output, opened) = ExampleRun.OnClock(LiveData, (0, "gaze Screens(Clone)/Home/HomeCardListPanel/Card0;tap;wait 1;show"),
			(5.5, "wait 6;show"), (8.5, "wait 6;show"), (10.5, "wait 6;show;back;wait 1"));
		Assert.True(opened < 5, "the live opened after it began");
		ExampleRun.InOrder(output, "=====PagePlayVideo Active", "> show", "TopInfo/textTitle = 直播", "TopInfo/textSubTitle = ", "秒后开始",
			"centerInfo/textCountDown = 00:0", "? sync", "PLAYING http://live.x/live/4001.m3u8", "> show", "textSubTitle = 12800人在看",
			"livePlaying/liveDuration = 00:0", "? sync", "STOPPED http://live.x/live/4001.m3u8", "> show", "textSubTitle = 直播已结束",
			"centerInfo/textFinish = ", "? sync", "PLAYING http://media.x/replay/4001/replay.mp4", "> show", "textSubTitle = 320次",
			"> back", "=====PageHomeDiscovery Active");
		Assert.All(new[] { 1, 3 }, i => Assert.DoesNotContain("btnPlay = ", ExampleRun.Shows(output)[i]));
	}

	// The analytics events of a play reach the Umeng stand-in (home, VV with the locker's name,
	// the panel's gaze events, the play time and its percent on leaving) and the play log reaches the
	// server: the video heads Mine's history with one play more than the home showed.
	[Fact]
	public void Reports_ReachUmengAndThePlayLogTheServer()
	{
		string output = ExampleRun.Run("show\ngaze Screens(Clone)/Home/HomeCardListPanel/Card1\ntap\nwait 3\ngaze none\nback\nwait 2\n"
			+ "gaze Screens(Clone)/Home/TabPanel/btnMine\ntap\nwait 2\nshow\n");
		ExampleRun.InOrder(output, "Home: fromHome", "Umeng event", "GazeMovie: active", "Umeng event vodVV: 3D",
			"Umeng event vodVV: vodVV=3D value=0", "> back", "Playtime=3D value=",
			"PlaytimePercent=3D value=", "> show", "HistoryCardListPanel/Card0/title = 雪山滑行");
		int Plays(string card) => int.Parse(Regex.Match(output, card + @"/info = (\d+)次播放").Groups[1].Value);
		Assert.Equal(Plays("HomeCardListPanel/Card1") + 1, Plays("HistoryCardListPanel/Card0"));
	}

	// The rule of the next-video flags: the next button and the prompt's Continue play the next video at
	// once; the prompt's Back closes it, and no next video comes when its count would have ended.
	[Theory]
	[InlineData("gaze " + Movie + "btnNext\ntap\n", "READY http://media.vrback.example/v/2003/")]
	[InlineData(ToEnd + "gaze " + Movie + "NextVideoPanel/ButtonContinue\ntap\n", "READY http://media.vrback.example/v/2003/")]
	[InlineData(ToEnd + "gaze " + Movie + "NextVideoPanel/ButtonBack\ntap\n", Movie + "btnPlay = ")]
	public void NextVideoFlags_NextAndContinuePlayAtOnce_BackStays(string actions, string shows)
	{
		string output = ExampleRun.Run(PlayMovie + actions + "wait 9\nshow\n");
		string atOnce = output.Substring(output.LastIndexOf("> tap", StringComparison.Ordinal)), later = Between(output, "> wait 9", "(end");
		atOnce = atOnce.Substring(0, atOnce.IndexOf("> wait 9", StringComparison.Ordinal));
		Assert.Contains(shows, shows.StartsWith("READY") ? atOnce : later);
		Assert.DoesNotContain("READY", later);
		Assert.DoesNotContain("NextVideoPanel", later);
	}

	// ---- in-process: the app as the example starts it, driven frame by frame as the example does

	static void Press()
	{
		Host.MousePosition = Vector3.zero;
		Host.SetButton("Fire1", true);
		Frames.Run(Frames.Dt);
		Host.SetButton("Fire1", false);
		Frames.Run(Frames.Dt);
	}

	static void Tap(string path)
	{
		Host.Aim(path, new Vector2(.5f, .5f));
		Frames.Run(.1f);
		Press();
		Frames.Run(.4f);
	}

	static string Screen(int type, int transcoding, int dimension, int rotate, int width, int height)
	{
		var vo = new ContentItemVO { type = type, data = new ContentData { id = "x", transcodingType = transcoding,
			dimensionType = dimension, rotateType = rotate, width = width, height = height } };
		GalneTixPlayerManager.Instance.PlayVideo(vo, false);
		return GalnetixScreenManager.Instance.CurrentScreens[0].name;
	}

	// The rule of the screen choice: a video's projection (transcodingType), 3D layout (dimensionType),
	// 180° (rotateType) and its frame per eye (wider than 2:1 is 21:9) pick the screen; a live is a sphere.
	[Theory]
	[InlineData(1, 0, 1, 0, 1920, 1080, "ScreenPlane")]
	[InlineData(2, 3, 3, 0, 3840, 1080, "ScreenPlane3DLR")]
	[InlineData(1, 0, 2, 0, 1920, 2160, "ScreenPlane3DUD")]
	[InlineData(2, 3, 1, 0, 2560, 1080, "ScreenPlane219")]
	[InlineData(2, 3, 3, 0, 5120, 1080, "ScreenPlane2193DLR")]
	[InlineData(1, 0, 2, 0, 2560, 2160, "ScreenPlane2193DUD")]
	[InlineData(1, 1, 1, 0, 3840, 1920, "ScreenSphere")]
	[InlineData(1, 1, 3, 0, 3840, 1920, "ScreenSphere3DLR")]
	[InlineData(1, 1, 2, 0, 3840, 3840, "ScreenSphere3DUD")]
	[InlineData(1, 1, 1, 2, 3840, 1920, "Screen180")]
	[InlineData(1, 1, 3, 2, 3840, 1920, "Screen1803DLR")]
	[InlineData(1, 2, 1, 0, 3072, 2048, "ScreenCube")]
	[InlineData(1, 5, 1, 0, 3840, 1920, "ScreenPyramid")]
	[InlineData(1, 5, 2, 0, 3840, 3840, "ScreenPyramid3DUD")]
	[InlineData(3, 0, 1, 0, 0, 0, "ScreenSphere")]
	public void ScreenChoice_FollowsTheVideosFormat(int type, int transcoding, int dimension, int rotate, int width, int height, string screen)
	{
		Frames.App();
		Assert.Equal(screen, Screen(type, transcoding, dimension, rotate, width, height));
	}

	// The rule of lock and unlock: locking shows the lock page over the player and then hides the controls,
	// and the screen turns with the head; in gaze mode the unlock button (shown only while the gaze rests
	// on its panel; a double tap and back as in Lock_HintTapRepeatsDoubleTapAndBackUnlock) closes the lock
	// page first, so the player is on top again and shows its controls, and the screen is back where it was.
	[Fact]
	public void LockUnlock_PageFirstThenControls()
	{
		GlobalConfig.VRMode_GazeControl = true;
		Frames.App();
		Tap("Screens(Clone)/Home/HomeCardListPanel/Card0");
		Frames.Run(3f);
		Transform screen = GalnetixScreenManager.Instance.CurrentScreens[0].transform.parent.parent;
		GameObject controls = GameObject.Find(Movie.TrimEnd('/'));
		Quaternion at = screen.rotation;
		Tap(Movie + "btnLockView");
		Assert.True(WelriRexPage.IsTopPage<PageLockScreen>());
		Assert.False(controls.activeSelf);
		Transform head = PlatformManager.instance.getTrackingCameraTransform();
		head.rotation = Quaternion.Euler(0, 60, 0);
		Frames.Run(.1f);
		Assert.Equal(60f, (screen.rotation * Quaternion.Inverse(at)).eulerAngles.y, 1);
		head.rotation = Quaternion.identity;
		Host.AimNone();
		var button = UnityEngine.Object.FindObjectOfType<UnlockScreenPanel>().btnUnlock.gameObject;
		Assert.False(button.activeSelf);
		Host.Aim("UnlockPanel(Clone)/panel", new Vector2(.5f, .5f));
		Frames.Run(.1f);
		Assert.True(button.activeSelf);
		Tap("UnlockPanel(Clone)/panel/btnUnlock");
		Frames.Run(.5f);
		Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());
		Assert.True(controls.activeSelf);
		Assert.True(Math.Abs(Quaternion.Dot(at, screen.rotation)) > .9999f);
	}
}
