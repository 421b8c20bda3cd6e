using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;
using Xunit;

namespace Galnetix.Tests;

// The start, the home page, the ball area, the banner, the album list, input, scenes.
public class HomeTests
{
	const string Home = "Screens(Clone)/Home/", Cards = Home + "HomeCardListPanel/", Lockers = Home + "CategoryListPanel/content/";

	static string Page(string show) => Regex.Match(show, @"HomeCardListPanel/pageCount = (\S+)").Groups[1].Value;

	// ---- in-process: the app as the example starts it, driven frame by frame as the example does

	static GameObject Find(string path) => GameObject.Find(path);
	static string Text(string path) => Find(path).GetComponent<Text>().text;

	static void Press(float dx, float hold)
	{
		Host.MousePosition = Vector3.zero;
		Host.SetButton("Fire1", true);
		Frames.Run(Frames.Dt);
		Host.MousePosition = new Vector3(dx, 0, 0);
		Frames.Run(hold);
		Host.SetButton("Fire1", false);
		Frames.Run(Frames.Dt);
	}

	static void Tap(string path)
	{
		Host.Aim(path, new Vector2(.5f, .5f));
		Frames.Run(.1f);
		Press(0, Frames.Dt);
		Host.AimNone();
		Frames.Run(.4f);
	}

	static void Back()
	{
		Host.SetButton("Cancel", true);
		Frames.Run(Frames.Dt);
		Host.SetButton("Cancel", false);
		Frames.Run(1f);
	}

	// The lockers fill the category list, the selected locker (the second) its cards, the banner
	// and the live-house entry fill; back on home quits.
	[Fact]
	public void Start_ShowsTheHomePage_BackQuits()
	{
		string o = ExampleRun.Run("show\nback\n");
		foreach (string line in new[] { "Locker0/itemName = 推荐", "Locker1/itemName = 3D", "Locker2/itemName = 全景",
			"HomeCardListPanel/Card0/title = 海底世界", "HomeCardListPanel/pageCount = 1/1", "BannerPanel/Bullet0/title = 草原日出",
			"liveHouseEntry/SingerName = 林晓" })
			Assert.Contains(line, o);
		Assert.EndsWith("(the app quit)", o.Trim());
	}

	// A tapped locker opens on page 1; buttons, slides and a long slide page it; slide up and
	// down move the locker list, and the locker comes back on the page it was left on.
	[Fact]
	public void HomeLockers_PageByButtonsSlidesAndLongSlides_KeepTheirPage()
	{
		string o = ExampleRun.Run($"gaze {Lockers}Locker0\ntap\nshow\ngaze {Cards}btnNext\ntap\nshow\ngaze {Cards}btnPrevious\ntap\nshow\n" +
			"gaze none\nswipe left\nshow\nswipe right\nshow\nhold left 1.5\nshow\nswipe up\nshow\nswipe down\nshow\n");
		Assert.Equal(new[] { "1/3", "2/3", "1/3", "2/3", "1/3", "3/3", "1/1", "3/3" }, ExampleRun.Shows(o).Select(Page));
		Assert.Contains(Cards + "Card0/title = 演唱会花絮", ExampleRun.Shows(o)[5]);
		Assert.Contains(Cards + "Card0/title = 海底世界", ExampleRun.Shows(o)[6]);
	}

	// The ball area shows every locker as a tile, without the live-house entry; a tile opens its
	// locker; back closes the area.
	[Fact]
	public void AllCategories_TileOpensItsLocker_BackCloses()
	{
		string all = Home + "CategoryListPanel/btnAllCategories";
		var s = ExampleRun.Shows(ExampleRun.Run($"gaze {all}\ntap\nshow\ngaze {Home}AllCategoriesPanel/content/Category2/ItemButton\ntap\nshow\n" +
			$"gaze {all}\ntap\ngaze none\nback\nshow\n"));
		Assert.Contains("Category2/ItemName = 全景", s[0]);
		Assert.DoesNotContain("HomeCardListPanel", s[0]);
		Assert.DoesNotContain("liveHouseEntry", s[0]);
		Assert.Contains(Cards + "Card0/title = 草原日出", s[1]);
		Assert.Equal("1/2", Page(s[1]));
		Assert.DoesNotContain("AllCategoriesPanel", s[2]);
		Assert.Equal("1/2", Page(s[2]));
	}

	// Banner items open what they are: a video the player, an album its list, a locker the home
	// page on that locker (from the album page too), a live house the waiting room.
	[Fact]
	public void Banner_OpensVideoAlbumLockerAndLiveHouse()
	{
		string b = Home + "BannerPanel/";
		string o = ExampleRun.Run($"gaze {b}Bullet0\ntap\nwait 1\ngaze none\nback\nwait 1\ngaze {Lockers}Locker0\ntap\n" +
			$"gaze {b}Bullet2\ntap\nshow\ngaze none\nwait 14\nshow\ngaze {b}Bullet2\ntap\nshow\ngaze {b}Bullet1\ntap\nwait 1\nshow\n");
		Assert.Matches(@"PagePlayVideo Active[\s\S]*READY http://media\.vrback\.example/v/2004/", o);
		var s = ExampleRun.Shows(o);
		Assert.Contains("Album/AlbumPanel/albumName = 环球旅行", s[0]);
		Assert.Contains("Bullet2/title = 去 3D 专区", s[1]);
		Assert.DoesNotContain("Album/", s[2]);
		Assert.Contains(Cards + "Card0/title = 海底世界", s[2]);
		Assert.Contains("WaitingRoomPanel/", s[3]);
		Assert.DoesNotContain("HomeCardListPanel", s[3]);
	}

	// An album card opens the album's header and its paged cards; back returns home as it was.
	[Fact]
	public void AlbumList_ShowsHeaderAndPages_BackReturnsHome()
	{
		string sub = "Screens(Clone)/Album/SubCardListPanel/";
		var s = ExampleRun.Shows(ExampleRun.Run($"gaze {Lockers}Locker0\ntap\ngaze {Cards}btnNext\ntap\ntap\ngaze {Cards}Card1\ntap\nshow\n" +
			$"gaze {sub}btnNext\ntap\nshow\ngaze none\nback\nshow\n"));
		Assert.Contains("AlbumPanel/albumIntro = 一组旅行风景视频", s[0]);
		Assert.Contains(sub + "Card0/title = 城市夜景", s[0]);
		Assert.Contains(sub + "pageCount = 1/2", s[0]);
		Assert.Contains(sub + "Card0/title = 演唱会花絮", s[1]);
		Assert.Contains(sub + "pageCount = 2/2", s[1]);
		Assert.DoesNotContain("Album/", s[2]);
		Assert.Equal("3/3", Page(s[2]));
	}

	// The banner's album tapped again over its own page opens it afresh, and it pages on.
	[Fact]
	public void BannerAlbum_TappedAgain_OpensAfreshAndPages()
	{
		string sub = "Screens(Clone)/Album/SubCardListPanel/";
		var s = ExampleRun.Shows(ExampleRun.Run($"gaze {Home}BannerPanel/Bullet2\ntap\ntap\ngaze {sub}btnNext\ntap\nshow\n"));
		Assert.Contains(sub + "pageCount = 2/2", s[0]);
	}

	// Each gesture reaches its handler: slides and long slides the home lists, a tap on a gazed
	// card opens it, a tap on nothing in the player shows the controls, a tapped button clicks.
	[Fact]
	public void Input_GesturesReachTheirTargets()
	{
		string o = ExampleRun.Run($"swipe up\nswipe down\nswipe left\nswipe right\nhold left 1\nhold up 1\nhold down 1\n" +
			$"gaze {Cards}Card0\ntap\nwait 1\ngaze none\ntap\nshow\n" +
			"gaze Screens(Clone)/Player/ControlMovie/VideoControlPlayPanelMovie/btnRecenter\ntap\ngaze none\nback\nwait 1\nback\n");
		Assert.Matches(@"slideup[\s\S]*slidedown[\s\S]*slideleft[\s\S]*slideright[\s\S]*slowslideleft[\s\S]*slowslideup[\s\S]*slowslidedown" +
			@"[\s\S]*PagePlayVideo Active[\s\S]*VideoControlPlayPanelMovie/btnPause = [\s\S]*GvrViewer: recenter[\s\S]*PageHomeDiscovery Active[\s\S]*\(the app quit\)", o);
	}

	// The app fades in; a card fades to black before the player shows; the scene and the screen
	// follow the video's format; back fades to the home scene.
	[Theory]
	[InlineData("Card0", true, "Plane3DLR")]
	[InlineData("Card2", false, "Sphere3DUD")]
	public void Scenes_SwitchWithTheFormat_AndBackHome(string card, bool ground, string screen)
	{
		Frames.Device();
		var fade = new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<GalnetixScreenFadeOut>();
		new GameObject("GalnetixApp").AddComponent<GalnetixApp>();
		var mat = typeof(GalnetixScreenFadeOut).GetField("_fademat", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(1f, ((Material)mat.GetValue(fade)).color.a);
		Frames.Run(1f);
		Assert.Equal(0f, ((Material)mat.GetValue(fade)).color.a);

		Transform scenes = Find("Scenes").transform;
		Host.Aim(Cards + card, new Vector2(.5f, .5f));
		Frames.Run(.1f);
		Press(0, Frames.Dt);
		Host.AimNone();
		Frames.Run(.2f);
		Assert.True(PageHomeDiscovery.isShowing);
		Assert.True(((Material)mat.GetValue(fade)).color.a > 0);
		Frames.Run(1.5f);
		Assert.False(PageHomeDiscovery.isShowing);
		Assert.False(scenes.Find("Scene_Light").gameObject.activeSelf);
		Assert.True(scenes.Find("Scene_Dark").gameObject.activeSelf);
		Assert.Equal(ground, scenes.Find("Scene_Dark/Ground").gameObject.activeSelf);
		Transform shown = GalnetixScreenManager.Instance.CurrentScreens[0].transform.parent.parent;
		Assert.Equal(screen, shown.name);
		Assert.True(shown.gameObject.activeInHierarchy);

		Back();
		Assert.True(PageHomeDiscovery.isShowing);
		Assert.True(scenes.Find("Scene_Light").gameObject.activeSelf);
		Assert.False(scenes.Find("Scene_Dark").gameObject.activeSelf);
	}

	// The gazed item gets the hover and the reticle its ring; leaving restores the dot. A raycaster
	// without a reticle still hovers.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Gaze_HoverAndReticle(bool withReticle)
	{
		Frames.App();
		var item = Find(Cards + "Card0").GetComponent<VRInteractiveItem>();
		var reticle = UnityEngine.Object.FindObjectOfType<GalnetixReticle>();
		if (!withReticle)
			typeof(VREyeRaycaster).GetField("m_Reticle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(UnityEngine.Object.FindObjectOfType<VREyeRaycaster>(), null);
		Host.Aim(Cards + "Card0", new Vector2(.5f, .5f));
		Frames.Run(.1f);
		Assert.True(item.IsOver);
		if (withReticle) Assert.True(reticle.Circle.activeSelf && !reticle.Dot.activeSelf);
		Host.AimNone();
		Frames.Run(.1f);
		Assert.False(item.IsOver);
		if (withReticle) Assert.True(!reticle.Circle.activeSelf && reticle.Dot.activeSelf);
	}

	// SliderHoverManager reports the gazed point along a slider and one unhover when the gaze
	// leaves; PanelHoverManager unhovers the old panel before hovering the next.
	[Fact]
	public void HoverManagers_ReportEnterMoveAndLeave()
	{
		Frames.App();
		var log = new List<string>();
		GameObject a = Find(Cards + "btnNext"), b = Find(Cards + "btnPrevious");
		SliderHoverManager.Instance.RegisterSliderHoverEvent(a, p => log.Add("slide " + p), () => log.Add("slide out"));
		PanelHoverManager.Instance.RegisterPanelHoverEvent(a, n => log.Add("over " + n), n => log.Add("out " + n), "A");
		PanelHoverManager.Instance.RegisterPanelHoverEvent(b, n => log.Add("over " + n), n => log.Add("out " + n), "B");
		Host.Aim(a.GetComponent<Collider>(), new Vector2(.25f, .5f));
		Frames.Run(Frames.Dt);
		Host.Aim(a.GetComponent<Collider>(), new Vector2(.75f, .5f));
		Frames.Run(Frames.Dt);
		Host.Aim(b.GetComponent<Collider>(), new Vector2(.5f, .5f));
		Frames.Run(Frames.Dt);
		Host.AimNone();
		Frames.Run(3 * Frames.Dt);
		Assert.Equal(new[] { "slide 0.25", "over A", "slide 0.75", "slide out", "out A", "over B", "out B" }, log);
	}

	// Rule: a card-list reply whose lock id is no longer the latest is dropped.
	[Fact]
	public void StaleCardListReply_IsDropped()
	{
		Frames.App();
		Tap(Lockers + "Locker0");
		int stale = LockManager.Instance.GenNextLoadCardListLockId(), latest = LockManager.Instance.GenNextLoadCardListLockId();
		ApplicationFacade.Instance.SendNotification(GalnetixNote.LOAD_CARD_BY_NUM, new ModelLockIdWithPage(latest, 2));
		Frames.Run(.2f);
		Assert.Equal("2/3", Text(Cards + "pageCount"));
		ApplicationFacade.Instance.SendNotification(GalnetixNote.LOAD_CARD_BY_NUM, new ModelLockIdWithPage(stale, 3));
		Frames.Run(.2f);
		Assert.Equal("2/3", Text(Cards + "pageCount"));
		Assert.Equal("森林漫步", Text(Cards + "Card0/title"));
	}

	// Rule: the page stack: back from the player returns to the album it was opened from, then home.
	[Fact]
	public void PageStack_BackReturnsInOrder()
	{
		string o = ExampleRun.Run($"gaze {Home}BannerPanel/Bullet2\ntap\ngaze Screens(Clone)/Album/SubCardListPanel/Card1\ntap\nwait 1\n" +
			"gaze none\nback\nwait 1\nback\nback\n");
		Assert.Matches(@"PageSubCardList Active[\s\S]*PagePlayVideo Active[\s\S]*PagePlayVideo Hide[\s\S]*PageSubCardList Active" +
			@"[\s\S]*PageSubCardList Hide[\s\S]*PageHomeDiscovery Active[\s\S]*\(the app quit\)", o);
	}

	// Rule: each locker keeps its page, however it is opened again: a tap, a ball-area tile (HomeLockers slides).
	[Theory]
	[InlineData("tap")]
	[InlineData("tile")]
	public void EachLocker_KeepsItsPage(string way)
	{
		Frames.App();
		Tap(Lockers + "Locker0");
		Tap(Cards + "btnNext");
		Tap(Cards + "btnNext");
		Tap(Lockers + "Locker1");
		Assert.Equal("1/1", Text(Cards + "pageCount"));
		if (way == "tap") Tap(Lockers + "Locker0");
		else
		{
			Tap(Home + "CategoryListPanel/btnAllCategories");
			Tap(Home + "AllCategoriesPanel/content/Category0/ItemButton");
		}
		Frames.Run(.5f);
		Assert.Equal("3/3", Text(Cards + "pageCount"));
	}

	// Rule: a slow long slide (45-105 px) loads each page as it scrubs; a faster one shows the page on
	// the floating counter and loads it once, on release.
	[Theory]
	[InlineData(80, "2/3")]
	[InlineData(120, "1/3")]
	public void LongSlide_LoadsAtOnceWhenSlow_ElseOnRelease(float dx, string whileHeld)
	{
		Frames.App();
		Tap(Lockers + "Locker0");
		Host.MousePosition = Vector3.zero;
		Host.SetButton("Fire1", true);
		Frames.Run(Frames.Dt);
		Host.MousePosition = new Vector3(-dx, 0, 0);
		Frames.Run(1f);
		Assert.Equal(whileHeld, Text(Cards + "pageCount"));
		Assert.Equal("2/3", Text(Cards + "floatingPanel/floatingPageCount"));
		Host.SetButton("Fire1", false);
		Frames.Run(.2f);
		Assert.Equal("2/3", Text(Cards + "pageCount"));
		Assert.Null(Find(Cards + "floatingPanel"));
	}
}
