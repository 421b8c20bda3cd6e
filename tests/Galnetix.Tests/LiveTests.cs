using GalnetixPlayer;
using UnityEngine;
using UnityEngine.UI;
using WelriRex;
using Xunit;

namespace Galnetix.Tests;

public class LiveTests
{
	// The app as a fresh process starts it, once the home's live-house entry has shown.
	static Transform App()
	{
		GalneTixPlayerManager.PLAY_SCENE = GalneTixPlayerManager.LIVE_HOUSE_SCENE = GalneTixPlayerManager.PLAYING = false;
		Transform root = Frames.App();
		Frames.Until(() => root.GetComponentInChildren<LiveHouseEntryPanel>().SingerName.text != "");
		return root;
	}

	// A live house that waits 6 s after its server starts and plays 2 s.
	const string TinyData = @"{ ""imageHost"": ""http://img.x"", ""mediaHost"": ""http://media.x"", ""liveHost"": ""http://live.x"", ""audioHost"": ""http://audio.x"",
  ""users"": [], ""categories"": [], ""bullets"": [], ""lockers"": [ { ""id"": ""11"", ""name"": ""A"", ""items"": [] }, { ""id"": ""12"", ""name"": ""B"", ""items"": [] } ],
  ""contents"": [ { ""type"": 8, ""id"": ""5001"", ""name"": ""林晓"", ""intro"": ""歌手"", ""captions"": ""夏夜\n晚风"", ""waitSeconds"": 6, ""playSeconds"": 2 } ] }";

	// The example against a server of its own whose live house moves 0 -> 1 -> 2 while the room
	// is open (the commands are fed as the server's clock moves). The entry shows the time and singer; a
	// tap 3 s in opens the room with the server's countdown of then; at 1 the stream plays and the room
	// hides, a tap on empty space brings it back, pause and resume; at 2 the room shows the ending; back
	// reports the time and goes home.
	[Fact]
	public void LiveHouse_FollowsTheServersStatusFromEntryToBack()
	{
		var (output, opened) = ExampleRun.OnClock(TinyData,
			(3, "show;gaze Screens(Clone)/Home/LiveHouseEntryPanel/liveHouseEntry;tap;wait 1;show"),
			(6.5, "wait 6;show;gaze none;tap;show;gaze Screens(Clone)/WaitingRoomPanel/ControlItems/btnPause;tap;"
				+ "gaze Screens(Clone)/WaitingRoomPanel/ControlItems/btnPlay;tap"),
			(8.5, "wait 6;show;back;wait 1;show"));
		Assert.True(opened < 6, "the room opened after the live began");
		Assert.Matches(@"countDownText = 00:0[0-3]\n", output);
		ExampleRun.InOrder(output, "liveHouseEntry/subTitleBg/TimeLabel = ", "开唱", "liveHouseEntry/SingerName = 林晓",
			"WaitingRoomPanel/ControlItems/SingerInfo/SingerName = 林晓", "countDownText = 00:0", "> wait 6",
			"PLAYING http://live.x/livehouse/5001.flv", "> show\n> gaze none", "> tap", "SingerInfo/SingerName = 林晓",
			"PAUSED", "PLAYING", "> wait 6", "STOPPED", "CaptionSmallText = 夏夜 / 晚风", "LiveStatusText = 演出已结束",
			"> back", "LiveHouseViewTime=5001 value=", "> show", "liveStatusBg/StatusLabel = 直播已结束");
	}

	// Gazing at the entry fades its music in over 2 s and grows the bubble; gazing away fades the
	// music out from full and pauses it, and shrinks the bubble; the gazed bubble hidden (the tap), the
	// room's music plays on.
	[Fact]
	public void LiveHouseEntry_GazeFadesMusicAndScalesBubble()
	{
		var entry = App().GetComponentInChildren<LiveHouseEntryPanel>();
		AudioSource music = entry.audioSource2D;
		Host.Aim(entry.liveHouseEntry.GetComponent<Collider>(), new Vector2(.5f, .5f));
		Frames.For(1f);
		Assert.True(music.isPlaying && Math.Abs(music.volume - .5f) < .05f);
		Assert.Equal(3.7f, entry.hole.transform.localScale.x, 3);
		Frames.For(1.1f);
		Assert.Equal(1f, music.volume);
		Host.AimNone();
		Frames.For(1f);
		Assert.True(music.isPlaying && Math.Abs(music.volume - .5f) < .05f);
		Assert.Equal(3.333f, entry.hole.transform.localScale.x, 3);
		Frames.For(1.1f);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, music.volume);
		Host.Aim(entry.liveHouseEntry.GetComponent<Collider>(), new Vector2(.5f, .5f));
		Frames.For(2.1f);
		entry.HideView();
		entry.playAudio2D();
		Frames.For(2.1f);
		Assert.True(music.isPlaying && music.volume == 1f);
	}

	static string Active(Transform room, params string[] paths) =>
		string.Join(",", paths.Where(p => room.Find("ControlItems/" + p).gameObject.activeInHierarchy).Select(p => p.Split('/').Last()));

	// The live house's status sets the entry's badge and the room's layout (from the detail
	// the room asks for on entry, here replaced by this one). 0: the entry shows its time, the room its
	// countdown and the music; 1: the badge, the music fades out, the stream plays and the room hides; 2 and
	// 3: the music and the ending with the captions, still when short, scrolling when longer than 8 lines
	// (applied again, one scroll starts anew after its delay). At 1 mobile data pauses the stream and the
	// room offers play. The room loads its photos; back leaves the live-house scene.
	[Theory]
	[InlineData(0, 2, "|time", "CountDown")]
	[InlineData(1, 2, "正在直播|badge", "play-glow,btnPause")]
	[InlineData(2, 2, "直播已结束|badge", "CaptionSmallText,LiveStatusText")]
	[InlineData(3, 9, "直播已结束|badge", "LiveStatusText,scroll")]
	public void LiveHouseStatus_SetsEntryAndRoomLayout(int status, int lines, string entryShows, string roomShows)
	{
		Transform root = App();
		string captions = string.Join("\n", Enumerable.Range(1, lines));
		var vo = new ContentItemVO { type = 8, data = new ContentData { id = "5001", name = "林晓", intro = "歌手", captions = captions,
			pic1 = "http://img.x/1.jpg", pic2 = "http://img.x/2.jpg", status = status, countDown = 100, streams = new List<LiveStream> { new LiveStream { address = "http://live.x/livehouse/5001.flv" } } } };
		var entry = root.GetComponentInChildren<LiveHouseEntryPanel>(true);
		entry.ShowView(vo);
		Assert.Equal(entryShows, entry.StatusLabel.text + (entry.liveStatusBg.gameObject.activeSelf ? "|badge" : entry.subTitleBg.gameObject.activeSelf ? "|time" : ""));

		Transform room = root.Find("WaitingRoomPanel");
		Transform caption = room.Find("ControlItems/MiddleInfo/IntrodutionMask/CaptionText");
		Vector3 captionAt = caption.localPosition;
		WelriRexPage.ShowPage<PageWaitingRoom>();
		ApplicationFacade.Instance.SendNotification(GalnetixNote.START_PLAY_LIVEHOUSE, vo);
		GalneTixPlayerManager.LIVE_HOUSE_SCENE = true;
		Frames.Run(0.1f);
		ApplicationFacade.Instance.SendNotification(GalnetixNote.UPDATE_LIVE_HOUSE_INFO, vo);
		string layout = Active(room, "MiddleInfo/CountDown", "MiddleInfo/CaptionSmallText", "MiddleInfo/LiveStatusText", "play-glow", "btnPause");
		Frames.For(1.5f);
		Assert.Equal(roomShows, layout + (caption.localPosition != captionAt ? ",scroll" : ""));
		if (lines > 8)
		{
			ApplicationFacade.Instance.SendNotification(GalnetixNote.UPDATE_LIVE_HOUSE_INFO, vo);
			captionAt = caption.localPosition;
			Frames.For(0.5f);
			Assert.Equal(captionAt, caption.localPosition);
		}
		Assert.True(entry.audioSource2D.isPlaying && Math.Abs(entry.audioSource2D.volume - (status == 1 ? .25f : 1f)) < .05f);
		if (status == 0) Assert.Equal("01:39", room.Find("ControlItems/MiddleInfo/CountDown/countDownText").GetComponent<Text>().text);
		if (status == 1)
		{
			Frames.Until(() => GalneTixPlayerManager.movieCtrl.GetCurrentState() == MEDIAPLAYER_STATE.PLAYING);
			Assert.Equal("http://live.x/livehouse/5001.flv", GalneTixPlayerManager.movieCtrl.Url);
			Assert.False(room.Find("ControlItems").gameObject.activeSelf);
			Host.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
			Frames.For(1.5f);
			Assert.True(room.Find("ControlItems/btnPlay").gameObject.activeSelf && !room.Find("ControlItems/btnPause").gameObject.activeSelf);
		}
		else Assert.Equal(MEDIAPLAYER_STATE.NOT_READY, GalneTixPlayerManager.movieCtrl.GetCurrentState());
		RawImage[] photos = { room.Find("ControlItems/Advertise").GetComponent<RawImage>(), room.Find("ControlItems/SingerInfo/SingerPhoto").GetComponent<RawImage>() };
		Frames.Until(() => photos.All(i => i.texture != null));
		Assert.All(photos, i => Assert.NotNull(i.texture));
		WelriRexPage.TriggerOnInputBack();
		Frames.For(1.5f);
		Assert.False(GalneTixPlayerManager.LIVE_HOUSE_SCENE || GalneTixPlayerManager.PLAY_SCENE);
	}

	// The example's toasts and the Android side's notices. A battery notice, replaced by a ringing
	// call, which the hang-up ends; a toast (the login page's empty field) that hides after 2 s; the
	// temperature notice, whose end quits the app.
	[Fact]
	public void ToastsAndNotices_ShowFromTheExample()
	{
		string output = ExampleRun.Run(@"send ReceiveMessage BatteryChange 15|charging
show
send ReceiveMessage PhoneCall false|10000000000|Caller
show
send ReceiveMessage PhoneCall true|10000000000|Caller
gaze Screens(Clone)/Home/TabPanel/btnMine
tap
gaze Screens(Clone)/Mine/MinePanel/btnUser
tap
gaze Screens(Clone)/LoginPanel/BtnLogin
tap
show
wait 2
show
send ReceiveMessage HighTemprature x
show
wait 6
");
		string[] blocks = output.Split("> ");
		string Block(int n) => blocks.Where(b => b.StartsWith("show")).ElementAt(n);
		Assert.Contains("CenterPromp/Battery/Text = 电量不足20%", Block(0));
		Assert.Contains("CenterPromp/Telephone/Name = Caller", Block(1));
		Assert.DoesNotContain("Battery", Block(1));
		Assert.Contains("Toast(Clone)/noteGo/txtMsg = 请输入用户名", Block(2));
		Assert.DoesNotContain("Telephone", Block(2));
		Assert.DoesNotContain("Toast", Block(3));
		Assert.Contains("CenterPromp/Temprature = 手机温度过高，将退出VR场景", Block(4));
		Assert.EndsWith("(the app quit)\n", output);
	}

	static string Notice(Transform promp)
	{
		string Text(string path) => promp.Find(path).GetComponent<Text>().text;
		var shown = new List<string>();
		if (promp.Find("Notice").gameObject.activeSelf) shown.Add("Notice=" + Text("Notice/Name") + ":" + Text("Notice/Text"));
		if (promp.Find("Battery").gameObject.activeSelf) shown.Add("Battery=" + Text("Battery/Text"));
		if (promp.Find("Telephone").gameObject.activeSelf) shown.Add("Telephone=" + Text("Telephone/Name"));
		if (promp.Find("Temprature").gameObject.activeSelf) shown.Add("Temprature");
		if (Host.QuitRequested) shown.Add("quit");
		return string.Join(",", shown);
	}

	// One notice at a time; a higher kind replaces a lower one, a lower or equal one waits
	// for the current to end (5 s); a ringing call stays, its hang-up ends it; battery notices at 20% and
	// 10% (a drop past both gives only the 10% one); the temperature notice outranks a call and quits; an
	// app's notice shows its name and text.
	[Theory]
	[InlineData("BatteryChange 15|c;PhoneCall false|1|Caller", 0.2f, "Telephone=Caller")]
	[InlineData("PhoneCall false|1|Caller;BatteryChange 15|c", 6f, "Telephone=Caller")]
	[InlineData("PhoneCall false|1|Caller;BatteryChange 15|c;PhoneCall true|1|Caller", 0.2f, "Battery=电量不足20%")]
	[InlineData("BatteryChange 15|c;BatteryChange 10|c", 5.5f, "Battery=电量不足10%")]
	[InlineData("BatteryChange 25|c;BatteryChange 5|c", 0.2f, "Battery=电量不足10%")]
	[InlineData("PhoneCall false|1|Caller;HighTemprature x", 5.5f, "quit")]
	[InlineData("Normal {\"name\":\"App\",\"content\":\"hi\"}", 0.2f, "Notice=App:hi")]
	public void Notices_FollowTheirPriority(string messages, float seconds, string shows)
	{
		Transform promp = App().Find("CenterPromp");
		foreach (string m in messages.Split(';'))
		{
			string[] a = m.Split(' ');
			if (a[0] == "Normal") CenterPrompCtrl._Instance.Add(new PrompMessage(a[1], CenterPrompType.Normal));
			else Host.SendMessage("ReceiveMessage", a[0], a[1]);
			Frames.For(0.1f);
		}
		Frames.For(seconds);
		Assert.Equal(shows, Notice(promp));
	}

	// How long a toast stays (numbers are seconds of frames, each recording the text shown).
	// Loading and data-fail toasts 5 s, empty data and a message 2 s, 0 until hidden; a newer toast is not
	// closed by the older one's timer or fade-out; HideLoading and HideDataFail close only their own kind.
	[Theory]
	[InlineData("loading 4.8 0.6", "载入中...|")]
	[InlineData("fail 1 hideLoading 0.5 hideFail 0.5", "数据获取失败，请重试|数据获取失败，请重试|")]
	[InlineData("empty 1.8 0.6", "列表为空|")]
	[InlineData("a:1 0.5 local 0.8 1.8", "a|没有更多本地视频啦...|")]
	[InlineData("a:1 1.1 b:2 0.5", "a|b")]
	[InlineData("a:0 30", "a")]
	public void Toast_StaysForItsTime(string steps, string shown)
	{
		App();
		var seen = new List<string>();
		foreach (string step in steps.Split(' '))
		{
			if (float.TryParse(step, System.Globalization.CultureInfo.InvariantCulture, out float s))
			{
				Frames.For(s);
				var toast = UnityEngine.Object.FindObjectOfType<GalnetixToast>();
				seen.Add(toast.noteGo.activeSelf ? toast.txtMsg.text : "");
			}
			else if (step == "loading") GalnetixToast.ShowLoading();
			else if (step == "fail") GalnetixToast.ShowDataFail();
			else if (step == "empty") GalnetixToast.ShowEmptyData();
			else if (step == "hideLoading") GalnetixToast.HideLoading();
			else if (step == "hideFail") GalnetixToast.HideDataFail();
			else if (step == "local") GalnetixToast.Show(GalnetixToast.TOAST_LOCAL_VIDEO_END);
			else GalnetixToast.Show(step.Split(':')[0], float.Parse(step.Split(':')[1]));
		}
		Assert.Equal(shown, string.Join("|", seen));
	}

	// The loading spinner turns and its label cycles the loading dots, then shows the first and
	// second network errors; hidden, it fades and goes; shown again, it is loading anew.
	[Fact]
	public void LoadingView_ShowsLoadingThenNetworkErrorsAndFades()
	{
		App();
		var view = LoadingView.ShowLoadingView(null, Vector3.zero, Vector3.one).GetComponent<LoadingView>();
		TextMesh label = view.label.GetComponent<TextMesh>();
		var texts = new List<string>();
		for (int i = 0; i < 2; i++) { Frames.For(0.6f - i * .1f); texts.Add(label.text); }
		LoadingView.ShowNetError();
		Frames.For(0.5f);
		texts.Add(label.text);
		LoadingView.ShowNetErrorSecond();
		Frames.For(0.5f);
		texts.Add(label.text);
		Assert.Equal("加载中..|加载中...|网络君走神了|网络出现异常", string.Join("|", texts));
		Assert.NotEqual(0f, view.loading.transform.localEulerAngles.z);
		LoadingView.Hidden();
		Frames.For(1.2f);
		Assert.True(view == null);
		view = LoadingView.ShowLoadingView(null, Vector3.zero, Vector3.one).GetComponent<LoadingView>();
		Frames.For(0.6f);
		Assert.Equal("加载中..", view.label.GetComponent<TextMesh>().text);
	}
}
