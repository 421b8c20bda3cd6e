using System.Globalization;
using uPromise.Example.Http;
using uPromise.Example.Http.Traditional;
using uPromise.Test;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;
using Xunit;
using YKActionType;
using YTapping;

namespace Galnetix.Tests;

public class ComponentTests
{
	static string UVBounds(GameObject screen)
	{
		Vector2[] uv = screen.GetComponent<MeshFilter>().mesh.uv;
		float[] b = { uv.Min(p => p.x), uv.Max(p => p.x), uv.Min(p => p.y), uv.Max(p => p.y) };
		return string.Join(" ", b.Select(f => Math.Round(f, 5).ToString(CultureInfo.InvariantCulture)));
	}

	// The screen the app picks for a stereo format gives each eye its half of the frame, as
	// "u0 u1 v0 v1" of the left and right eye: planes, spheres, 180° (LR) and the pyramid (UD).
	[Theory]
	[InlineData(0, 3, 0, "0 0.5 0 1", "0.5 1 0 1")]
	[InlineData(0, 2, 0, "0 1 0.5 1", "0 1 0 0.5")]
	[InlineData(1, 3, 0, "0 0.5 0 1", "0.5 1 0 1")]
	[InlineData(1, 2, 0, "0 1 0.5 1", "0 1 0 0.5")]
	[InlineData(5, 2, 0, "0 1 0.50417 1", "0 1 0 0.49583")]
	public void StereoScreens_GiveEachEyeItsHalf(int paranoma, int threeD, int rotation, string left, string right)
	{
		Frames.App();
		GalnetixScreenManager.Instance.SelectScreen(paranoma, threeD, rotation);
		Frames.For(Frames.Dt);
		GameObject[] eyes = GalnetixScreenManager.Instance.CurrentScreens;
		Assert.Equal(2, eyes.Length);
		Assert.Equal(left, UVBounds(eyes[0]));
		Assert.Equal(right, UVBounds(eyes[1]));
	}

	// CubeRender maps each face of the cube screen (two triangles) onto a cell of its own in the 3x2 frame.
	[Fact]
	public void CubeScreen_MapsEachFaceToACellOf3x2()
	{
		Frames.App();
		GalnetixScreenManager.Instance.SelectScreen(2, 0, 0);
		Frames.For(Frames.Dt);
		Mesh mesh = GalnetixScreenManager.Instance.CurrentScreens[0].GetComponent<MeshFilter>().mesh;
		Vector2[] uv = mesh.uv;
		var cells = new HashSet<string>();
		for (int f = 0; f < 6; f++)
		{
			Vector2[] face = mesh.triangles.Skip(6 * f).Take(6).Distinct().Select(i => uv[i]).ToArray();
			int col = (int)(face.Average(p => p.x) * 3), row = (int)(face.Average(p => p.y) * 2);
			Assert.All(face, p => Assert.True(Math.Abs(p.x * 3 - col - .5) < .5 && Math.Abs(p.y * 2 - row - .5) < .5));
			Assert.True(face.Max(p => p.x) - face.Min(p => p.x) > .32 && face.Max(p => p.y) - face.Min(p => p.y) > .49);
			cells.Add(col + "," + row);
		}
		Assert.Equal(6, cells.Count);
	}

	// The small components where the app's views place them. On load the login page's texts
	// take size 30 and each keyboard key one gaze loader. In the movie scene the ground takes its height,
	// the sky stops rendering, the IMAX outline follows the head through fade-in, progress and fade-out,
	// and the gaze 360 panel shows ahead of the head, shows the time under the gaze on its seek bar and
	// hides 2 s after the gaze leaves it.
	[Fact]
	public void SmallComponents_WorkInTheirViews()
	{
		Transform root = Frames.App();
		Assert.All(root.Find("LoginPanel").GetComponentsInChildren<Text>(true), t => Assert.Equal(30, t.fontSize));
		Assert.All(YKeyManager.Instance.keyboard.GetComponentsInChildren<YKey>(true), k => Assert.Single(k.GetComponents<OnGazeType>()));

		Transform ground = root.Find("Scenes/Scene_Dark/Ground");
		ground.position = new Vector3(1, 5, 2);
		var sky = root.GetComponentInChildren<VisibleCheck>();
		Transform head = PlatformManager.instance.getTrackingCameraTransform();
		head.eulerAngles = new Vector3(0, 30, 0);
		GalnetixSceneManager.Instance.ShowMovieScene();
		var outline = root.GetComponentInChildren<IMaxOutlineFadeControl>();
		outline.FadeIn();
		Frames.For(0.5f);
		Assert.Equal(new Vector3(1, 0, 2), ground.position);
		Assert.False(sky.isRendering);
		Assert.Equal(30, outline.transform.eulerAngles.y, 3);
		Assert.True(outline.material.GetFloat("_Alpha") >= 1);
		Frames.For(3.6f);
		Assert.True(outline.material.GetFloat("_Progress") >= 99.9f);
		Frames.For(0.5f);
		Assert.True(outline.material.GetFloat("_Alpha") <= 0);

		var panel = root.GetComponentInChildren<Gaze360Panel>(true);
		panel.ShowView();
		panel.SetDuration(200);
		Frames.For(Frames.Dt);
		Assert.True((panel.transform.position - (head.position + head.forward * 4 - Vector3.up * .2f)).magnitude < 1e-3);
		Host.Aim(panel.seekBar.GetComponent<Collider>(), new Vector2(.25f, .5f));
		Frames.For(0.1f);
		Assert.Equal("00:50", panel.textCurrentPos.text);
		Host.Aim(panel.controlPanelBackground.GetComponent<Collider>(), new Vector2(.5f, .5f));
		Frames.For(0.1f);
		Host.AimNone();
		Frames.For(1.9f);
		Assert.True(panel.gameObject.activeSelf);
		Frames.For(0.2f);
		Assert.False(panel.gameObject.activeSelf);
	}

	// WaterEffect: gazing a button moves the water onto it and fills it over 2 s, then hides it; gazing
	// out scales it back and fades the water before resetting it; a button gazed again keeps it shown.
	[Fact]
	public void WaterEffect_FillsTheGazedButtonThenHides()
	{
		Frames.Device();
		var panel = new GameObject("panel").transform;
		var button = new GameObject("btnPlay");
		button.transform.SetParent(panel);
		button.transform.localPosition = new Vector3(1, 2, 0);
		var go = new GameObject("waterEffect");
		go.SetActive(false);
		go.transform.SetParent(panel);
		var image = go.AddComponent<Image>();
		var water = go.AddComponent<WaterEffect>();
		water.material = new Material(Shader.Find("Water"));
		go.SetActive(true);
		Frames.For(Frames.Dt);
		water.OnPointerIn(button, 1.2f);
		Frames.For(1f);
		Assert.Equal(button.transform.localPosition, go.transform.localPosition);
		Assert.Equal(1.2, go.transform.localScale.x, 3);
		Assert.True(image.enabled);
		Assert.InRange(water.material.GetFloat("_OffsetY"), .45f, .55f);
		Frames.For(1.1f);
		Assert.False(image.enabled);
		water.OnPointerOut();
		Frames.For(0.25f);
		Assert.InRange(water.material.GetFloat("_Alpha"), .3f, .7f);
		Frames.For(0.35f);
		Assert.Equal(1, go.transform.localScale.x, 3);
		Assert.Equal(1, water.material.GetFloat("_OffsetY"));
		// a button gazed again within the half second: the water stays for its fill
		water.OnPointerOut();
		Frames.For(0.2f);
		water.OnPointerIn(button, 1.2f);
		Frames.For(0.5f);
		Assert.True(image.enabled);
	}

	// YKVRButton on an alpha-backed button: its collider wakes after 0.2 s; gaze lifts it 2% toward the eye
	// and brightens its backing a step; gaze out puts both back. With its hover hidden, it stays as it is.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void YKVRButton_GazeLiftsAndBrightens(bool hideHover)
	{
		Frames.Device();
		var go = new GameObject("btnExit");
		go.SetActive(false);
		go.transform.SetParent(new GameObject("panel").transform);
		go.transform.position = new Vector3(0, 1.5f, 4);
		var image = go.AddComponent<Image>();
		var box = go.AddComponent<BoxCollider>();
		go.AddComponent<YKVRButton>().buttonType = YKVRButton.ButtonType.ALPHA_BACKGROUD;
		var item = go.GetComponent<VRInteractiveItem>();
		go.SetActive(true);
		go.GetComponent<YKVRButton>().setHideHover(hideHover);
		Assert.False(box.enabled);
		Assert.Equal(.1, image.color.a, 3);
		Frames.For(0.3f);
		Assert.True(box.enabled);
		item.Over();
		Frames.For(0.3f);
		Assert.Equal(hideHover ? 4 : 3.92, go.transform.position.z, 3);
		Assert.Equal(hideHover ? .1 : .2, image.color.a, 3);
		item.Out();
		Frames.For(0.3f);
		Assert.Equal(4, go.transform.position.z, 3);
		Assert.Equal(.1, image.color.a, 3);
	}

	// ExampleClass_RayToUVPos (on the camera, or elsewhere with the camera given): while the touchpad is
	// held, the gazed mesh's texture turns black at the gaze's UV.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RayToUVPos_PaintsTheGazedPixelBlack(bool onCamera)
	{
		Frames.Device();
		var cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		var painter = (onCamera ? cam : new GameObject("painter")).AddComponent<ExampleClass_RayToUVPos>();
		if (!onCamera) painter.cam = cam.GetComponent<Camera>();
		var target = new GameObject("screen");
		var tex = new Texture2D(4, 4);
		target.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit")) { mainTexture = tex };
		Host.Aim(target.AddComponent<MeshCollider>(), new Vector2(.5f, .75f));
		Host.SetButton("Fire1", true);
		Frames.For(2 * Frames.Dt);
		Assert.Equal(Color.black, tex.GetPixel(2, 3));
	}

	// ChangePosition: with a "ShowPosText" in the scene, a vertical touchpad drag moves the screen up by
	// 1/10000 of the offset each frame and shows its height; without one it does nothing.
	[Theory]
	[InlineData(true, .01)]
	[InlineData(false, 0)]
	public void ChangePosition_DragMovesTheScreenWithAPosText(bool posText, double y)
	{
		Frames.Device();
		Text text = posText ? new GameObject("ShowPosText").AddComponent<Text>() : null;
		Transform screen = new GameObject("Plane").AddComponent<ChangePosition>().transform;
		Frames.For(Frames.Dt);
		Host.MousePosition = Vector3.zero;
		Host.SetButton("Fire1", true);
		Frames.For(Frames.Dt);
		Host.MousePosition = new Vector3(0, 100, 0);
		Frames.For(Frames.Dt);
		Assert.Equal(y, screen.localPosition.y, 4);
		if (posText) Assert.Equal("0.0100", text.text);
	}

	// SceneLoader resolves its mock scene after 3 s; ControllerLocator gives SceneA's and SceneB's
	// controllers and throws for others; FakeHttpClient calls back at once with the default value.
	[Fact]
	public void UPromiseSamples()
	{
		Frames.Device();
		MockScene scene = null;
		new SceneLoader().Load("SceneA").Done(s => scene = s);
		Frames.For(2.9f);
		Assert.Null(scene);
		Frames.For(0.2f);
		Assert.Equal("SceneA", scene.SceneName);
		Assert.Equal(new[] { "_app", "floor", "main camera" }, scene.GameObjects);

		var locator = new ControllerLocator();
		Assert.IsType<SceneAController>(locator.Locate("SceneA"));
		Assert.IsType<SceneBController>(locator.Locate("SceneB"));
		Assert.Throws<NotImplementedException>(() => locator.Locate("SceneC"));

		var got = new List<object>();
		FakeHttpClient.Get<User>("/user", u => got.Add(u ?? (object)"get"), e => got.Add(e));
		FakeHttpClient.Post<Auth, AuthResponse>("/auth", new Auth(), r => got.Add(r ?? (object)"post"), e => got.Add(e));
		Assert.Equal(new object[] { "get", "post" }, got);
	}
}
