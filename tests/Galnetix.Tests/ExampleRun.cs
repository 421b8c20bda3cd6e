using System.Diagnostics;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galnetix.Tests;

// Runs the example as its users do: the backend stand-in (here in-process, on a free port) and the
// example as its own process with http_proxy pointing at it, fed a command script.
public static class ExampleRun
{
	static readonly Lazy<int> ServerPort = new(() =>
	{
		// The shared server's live and live house keep waiting for the whole run (about 100 hours more
		// than data.json says): tests of their status changes start a server of their own (OnClock).
		string data = Path.Combine(Directory.CreateTempSubdirectory("galnetix-server-").FullName, "data.json");
		File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")).Replace("\"waitSeconds\": ", "\"waitSeconds\": 3600"));
		WebApplication app = ServerApp.Build(0, data);
		app.StartAsync().Wait();
		return ServerApp.Port(app);
	});

	public static string Proxy => "http://127.0.0.1:" + ServerPort.Value;

	// A fresh device folder, or the given one to run the app again on the same device.
	public static string NewDevice() => Directory.CreateTempSubdirectory("galnetix-").FullName;

	static Process Start(string device, string proxy)
	{
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			WorkingDirectory = device,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		psi.Environment["http_proxy"] = proxy;
		return Process.Start(psi);
	}

	public static string Run(string script, string device = null)
	{
		using var p = Start(device ?? NewDevice(), Proxy);
		var err = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(script);
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output + err.Result;
	}

	// The example against a server of its own on this data, whose shows follow the clock: each step's
	// commands (';' between them, then an unknown "sync" that marks the step's end as "? sync") go in
	// once that many seconds have passed since the server started. Returns what it printed and the
	// seconds the first step took to run.
	public static (string Output, double FirstDone) OnClock(string dataJson, params (double At, string Commands)[] steps)
	{
		string dir = NewDevice(), data = Path.Combine(dir, "data.json");
		File.WriteAllText(data, dataJson);
		WebApplication server = ServerApp.Build(0, data);
		server.StartAsync().Wait();
		var clock = Stopwatch.StartNew();
		var output = new StringBuilder();
		double firstDone = 0;
		using (var p = Start(dir, "http://127.0.0.1:" + ServerApp.Port(server)))
		{
			p.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
			p.BeginOutputReadLine();
			foreach (var (at, commands) in steps)
			{
				while (clock.Elapsed.TotalSeconds < at) Thread.Sleep(20);
				p.StandardInput.Write(commands.Replace(";", "\n") + "\nsync\n");
				p.StandardInput.Flush();
				while (firstDone == 0 && clock.Elapsed.TotalSeconds < 20 && !output.ToString().Contains("? sync")) Thread.Sleep(20);
				firstDone = firstDone == 0 ? clock.Elapsed.TotalSeconds : firstDone;
			}
			p.StandardInput.Close();
			p.WaitForExit();
		}
		server.StopAsync().Wait();
		return (output.ToString(), firstDone);
	}

	// What each `show` printed, in order.
	public static string[] Shows(string output) => output.Split("> show").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

	// Each part appears, in this order.
	public static void InOrder(string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts)
		{
			int i = output.IndexOf(part, at, StringComparison.Ordinal);
			Assert.True(i >= 0, "missing after " + at + ": " + part + "\n" + output);
			at = i + part.Length;
		}
	}
}
