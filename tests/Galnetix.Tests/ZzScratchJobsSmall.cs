using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;
using Xunit.Abstractions;
namespace Galnetix.Tests;
public class ZzScratchJobsSmall
{
	readonly ITestOutputHelper o; public ZzScratchJobsSmall(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Explore()
	{
		Host.Reset();
		Host.DataPath = Directory.CreateTempSubdirectory("gx").FullName;
		var logs = new List<string>(); Host.OnLog += logs.Add;
		System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy(ExampleRun.Proxy);
		new GameObject("GalnetixApp").AddComponent<GalnetixApp>();
		for (int i = 0; i < 60; i++) { Host.Step(1/30f); Thread.Sleep(10);} 
		var root = GameObject.Find("Screens(Clone)"); var login = root.GetComponentInChildren<LoginPanel>(true);
		o.WriteLine("login " + (login==null? "null": login.gameObject.activeInHierarchy + " " + string.Join(",", login.GetComponentsInChildren<Text>(true).Select(t => t.fontSize))));
		var kb = YTapping.YKeyManager.Instance.keyboard;
		o.WriteLine("kb " + (kb == null ? "null" : string.Join(",", kb.GetComponentsInChildren<YTapping.YKey>(true).Select(k => k.GetComponents<YKActionType.OnGazeType>().Length))));
		foreach (var t in new System.Type[]{typeof(WaterEffect), typeof(IMaxOutlineFadeControl), typeof(InitYPosition), typeof(ChangePosition), typeof(ExampleClass_RayToUVPos), typeof(YKVRButton), typeof(VisibleCheck), typeof(ChangeParticleColor), typeof(VideoMask), typeof(PageHoldingToast), typeof(WelriRex.Gaze360Panel), typeof(AddGazeType), typeof(ChangeTextToBestFit)})
			foreach (Component c in root.GetComponentsInChildren(t, true).Concat(kb.GetComponentsInChildren(t, true))) o.WriteLine(t.Name + " at " + Path(c.transform) + " active=" + c.gameObject.activeInHierarchy + " pos=" + c.transform.position);
		Host.OnLog -= logs.Add;
		foreach (var l in logs) o.WriteLine(l);
	}
	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
