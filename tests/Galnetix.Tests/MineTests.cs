using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;
using Xunit;
using YTapping;

namespace Galnetix.Tests;

public class MineTests
{
	const string Mine = "gaze Screens(Clone)/Home/TabPanel/btnMine\ntap\n";
	const string User = "gaze Screens(Clone)/Mine/MinePanel/btnUser\ntap\n";
	const string Fn = "gaze Keyboard/Keys/Key_Function\ntap\n";
	const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

	static string Login(string passport, string password) => Mine + User + "type " + passport + "\n" + Fn + "type " + password + "\n" + Fn;

	static string Play(int card) => $"gaze Screens(Clone)/Home/HomeCardListPanel/Card{card}\ntap\nwait 3\nback\nwait 2\n";

	static string Text(string show, string path)
	{
		Match m = Regex.Match(show, Regex.Escape(path) + " = (.*)");
		return m.Success ? m.Groups[1].Value.Trim() : null;
	}

	// A video played shows first in the Mine tab's history, beside the logged-out user; local
	// videos are the video files of the device's Movies folder; back and the Discovery tab return home.
	[Fact]
	public void MineTab_ShowsHistoryUserAndLocalVideos()
	{
		string device = ExampleRun.NewDevice();
		string movies = Directory.CreateDirectory(Path.Combine(device, "GalnetixData", "Movies")).FullName;
		File.WriteAllText(Path.Combine(movies, "trip.mp4"), "duration=42");
		File.WriteAllText(Path.Combine(movies, "notes.txt"), "duration=42");
		string output = ExampleRun.Run("show\n" + Play(1) + Mine + "show\ngaze Screens(Clone)/Mine/MinePanel/btnLocalVideos\ntap\nshow\nback\n"
			+ Mine + "gaze Screens(Clone)/Home/TabPanel/btnDiscovery\ntap\n", device);
		string[] shows = ExampleRun.Shows(output);
		Assert.Equal(Text(shows[0], "HomeCardListPanel/Card1/title"), Text(shows[1], "HistoryCardListPanel/Card0/title"));
		Assert.Equal("点击登录", Text(shows[1], "btnUser/userName"));
		Assert.Equal("trip", Text(shows[2], "HistoryCardListPanel/Card0/title"));
		Assert.Null(Text(shows[2], "HistoryCardListPanel/Card1/title"));
		Assert.Equal(2, Regex.Matches(output, "PageTabMine Hide\n=====PageHomeDiscovery Refresh\n=====PageHomeDiscovery Active").Count);
	}

	// Passport and password typed on the VR keyboard, its function key moving on and then
	// submitting: the page closes and Mine shows the user. After a restart the saved login is restored:
	// the name, the logout panel on the user button, and the user's own history.
	[Fact]
	public void Login_ShowsTheUser_AndIsRestoredAfterARestart()
	{
		string device = ExampleRun.NewDevice();
		string first = ExampleRun.Run(Login("alice@example.com", "alice123") + "show\ngaze Screens(Clone)/Home/TabPanel/btnDiscovery\ntap\nshow\n" + Play(2), device);
		string again = ExampleRun.Run(Mine + "show\n" + User, device);
		Assert.Contains("=====PageLogin Hide", first);
		Assert.Equal("Alice", Text(ExampleRun.Shows(first)[0], "btnUser/userName"));
		Assert.Equal("Alice", Text(ExampleRun.Shows(again)[0], "btnUser/userName"));
		Assert.Equal(Text(ExampleRun.Shows(first)[1], "HomeCardListPanel/Card2/title"), Text(ExampleRun.Shows(again)[0], "HistoryCardListPanel/Card0/title"));
		Assert.Contains("=====PageLogout Active", again);
	}

	// Back and cancel only close the logout panel; OK logs out: Mine shows logged-out, the user
	// button opens the login page, and after a restart the app is still logged out.
	[Fact]
	public void Logout_OkLogsOut_BackAndCancelOnlyClose()
	{
		string device = ExampleRun.NewDevice();
		string output = ExampleRun.Run(Login("alice@example.com", "alice123") + User + "back\n" + User
			+ "gaze LogoutPanel(Clone)/BtnCancel\ntap\nshow\n" + User + "gaze LogoutPanel(Clone)/BtnOk\ntap\nshow\n" + User, device);
		string again = ExampleRun.Run(Mine + "show\n", device);
		string[] shows = ExampleRun.Shows(output);
		Assert.Equal("Alice", Text(shows[0], "btnUser/userName"));
		Assert.Equal("点击登录", Text(shows[1], "btnUser/userName"));
		Assert.Contains("=====PageLogin Active", output.Substring(output.LastIndexOf("> show")));
		Assert.Equal("点击登录", Text(ExampleRun.Shows(again)[0], "btnUser/userName"));
	}

	// The login form reports only its first empty field, the passport before the password.
	[Theory]
	[InlineData("", "", "请输入用户名")]
	[InlineData("abc", "", "请输入密码")]
	public void EmptyField_TheFirstIsReported(string passport, string password, string toast)
	{
		string script = Mine + User + (passport != "" ? "type " + passport + "\n" : "") + Fn + (password != "" ? "type " + password + "\n" : "")
			+ "gaze Screens(Clone)/LoginPanel/BtnLogin\ntap\nshow\n";
		Assert.Equal(toast, Text(ExampleRun.Shows(ExampleRun.Run(script))[0], "Toast(Clone)/noteGo/txtMsg"));
	}

	// In-process: the app with its login page open.
	static LoginPanel LoginPage()
	{
		Frames.App();
		WelriRexPage.ShowPage<PageLogin>();
		Frames.For(0.2f);
		return UnityEngine.Object.FindObjectOfType<LoginPanel>();
	}

	static void Click(Component c)
	{
		c.GetComponent<VRInteractiveItem>().Click();
		Frames.For(Frames.Dt);
		Frames.Until(() => !Host.Pending);
		Frames.For(0.1f);
	}

	static void Type(string s)
	{
		foreach (char ch in s) Click(UnityEngine.Object.FindObjectsOfType<YKey>().First(k => k.IsChar(ch)));
	}

	static void Function() => Click(UnityEngine.Object.FindObjectsOfType<YKey>().First(k => k.type == YKey.KeyType.Function));

	static string Toast() => GameObject.Find("Toast(Clone)/noteGo/txtMsg")?.GetComponent<Text>().text;

	// A login failure changes the captcha on show only with code 2005, a key and an image that decodes.
	[Theory]
	[InlineData(2005, "k2", Png, true)]
	[InlineData(2005, null, Png, false)]
	[InlineData(2001, "k2", Png, false)]
	[InlineData(2005, "k2", "bm90IGEgcG5n", false)]
	public void Captcha_ChangesOnlyWithKeyAndImage(int code, string key, string image, bool changes)
	{
		LoginPanel panel = LoginPage();
		var login = (LoginMediator)ApplicationFacade.Instance.RetrieveMediator("LoginMediator");
		login.LoginFail(2005, "", "k1", Png);
		Texture shown = panel.mVerificationCode.texture;
		login.LoginFail(code, "", key, image);
		Assert.True(panel.goVerification.activeSelf);
		Assert.Equal(changes, panel.mVerificationCode.texture != shown);
	}

	// A wrong password gives the server's message; after three the server asks for a captcha (2005),
	// which shows and must be filled in; its refresh button fetches another; a wrong code brings a new
	// one into the still focused, emptied field, and that one's code (from the server's log) with the
	// right password logs in.
	[Fact]
	public void Captcha_AfterWrongPasswords_RefreshedCodeLogsIn()
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			LoginPanel panel = LoginPage();
			Type("bob@example.com");
			Function();
			Type("bob");
			Function();
			Assert.Equal("账号或密码错误", Toast());
			Function();
			Function();
			Assert.True(panel.goVerification.activeSelf);
			Assert.Equal("密码错误次数过多，请输入验证码", Toast());
			Click(panel.BtnLogin);
			Assert.Equal("请输入验证码", Toast());
			Texture first = panel.mVerificationCode.texture;
			int captchas = Regex.Matches(log.ToString(), @"\[server\] captcha").Count;
			Click(panel.BtnRefreshCode);
			MatchCollection issued = Regex.Matches(log.ToString(), @"\[server\] captcha \w+: code (\d+)");
			Assert.Equal(captchas + 1, issued.Count);
			Assert.NotSame(first, panel.mVerificationCode.texture);
			Type("456");
			Function();
			Type("0");
			Function();
			Assert.Equal("验证码错误，请重新输入", Toast());
			issued = Regex.Matches(log.ToString(), @"\[server\] captcha \w+: code (\d+)");
			Type(issued[^1].Groups[1].Value);
			Function();
			Assert.True(GalnetixUserManager.Instance.isLogin);
			Assert.Equal("Bob", GalnetixUserManager.Instance.GetCurrentUser().name);
			Assert.False(panel.gameObject.activeSelf);
		}
		finally
		{
			GalnetixUserManager.Instance.Logout();
			Console.SetOut(console);
		}
	}
}
