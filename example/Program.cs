// The one short example: it does Unity's part. It creates the GalnetixApp object as the scene would,
// runs frames, turns typed commands (stdin or a file) into headset input, and prints the log.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	const float Dt = 1f / 30f;

	static void Frames(float seconds)
	{
		// The network answers within a frame: each frame waits for the requests under way.
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Dt)); i < n && !Host.QuitRequested; i++)
		{
			Host.Step(Dt);
			while (Host.Pending) System.Threading.Thread.Sleep(1);
		}
	}

	// A press of the touchpad: down at the centre, moved to (dx, dy) over the hold, released.
	static void Press(float dx, float dy, float hold)
	{
		Host.MousePosition = Vector3.zero;
		Host.SetButton("Fire1", true);
		Frames(Dt);
		Host.MousePosition = new Vector3(dx, dy, 0);
		Frames(Math.Max(Dt, hold));
		Host.SetButton("Fire1", false);
		Frames(Dt);
	}

	static Vector2 Dir(string d, float len)
	{
		switch (d)
		{
			case "left": return new Vector2(-len, 0);
			case "right": return new Vector2(len, 0);
			case "up": return new Vector2(0, len);
			case "down": return new Vector2(0, -len);
		}
		throw new ArgumentException("direction: left|right|up|down");
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static void Show()
	{
		foreach (var t in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
			if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("  " + PathOf(t.transform) + " = " + t.text.Replace("\n", " / "));
		foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("  " + PathOf(t.transform) + " = " + t.text.Replace("\n", " / "));
	}

	static void Type(string text)
	{
		foreach (char c in text)
		{
			var key = UnityEngine.Object.FindObjectsOfType<YTapping.YKey>().FirstOrDefault(k => k.IsChar(c));
			if (key == null) throw new InvalidOperationException("no key for '" + c + "' on the keyboard");
			Host.Aim(key.GetComponent<Collider>(), new Vector2(0.5f, 0.5f));
			Frames(Dt);
			Press(0, 0, Dt);
			Frames(0.4f);
		}
	}

	static void Run(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a[0])
		{
			case "wait": Frames(float.Parse(a[1])); break;
			case "gaze":
				if (a[1] == "none") Host.AimNone();
				else Host.Aim(a[1], a.Length > 3 ? new Vector2(float.Parse(a[2]), float.Parse(a[3])) : new Vector2(0.5f, 0.5f));
				Frames(0.1f);
				break;
			case "tap": Press(0, 0, Dt); Frames(0.4f); break;
			case "doubletap": Press(0, 0, Dt); Press(0, 0, Dt); Frames(0.4f); break;
			case "swipe": { var d = Dir(a[1], 100); Press(d.x, d.y, 0.1f); Frames(0.4f); break; }
			case "hold": { var d = Dir(a[1], 120); Press(d.x, d.y, float.Parse(a[2])); Frames(0.4f); break; }
			case "back": Host.SetButton("Cancel", true); Frames(Dt); Host.SetButton("Cancel", false); Frames(0.4f); break;
			case "type": Type(line.Substring(5)); break;
			case "send": Host.SendMessage(a[1], a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : ""); Frames(0.1f); break;
			case "network":
				Host.Reachability = a[1] == "wifi" ? NetworkReachability.ReachableViaLocalAreaNetwork
					: a[1] == "cellular" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.NotReachable;
				Frames(1.5f);
				break;
			case "show": Show(); break;
			case "quit": Host.Reset(); Environment.Exit(0); break;
			default: Console.WriteLine("? " + line); break;
		}
	}

	static int Main(string[] args)
	{
		// Unity's scene: a camera with the screen fade is there before the app object wakes and fades it in.
		new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<GalnetixScreenFadeOut>();
		new GameObject("GalnetixApp").AddComponent<GalnetixApp>();
		Frames(2f);
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null && !Host.QuitRequested)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Run(line);
		}
		Console.WriteLine(Host.QuitRequested ? "(the app quit)" : "(end of commands)");
		return 0;
	}
}
