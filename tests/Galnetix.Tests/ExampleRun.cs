using System.Diagnostics;
using Microsoft.AspNetCore.Builder;
using Server;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Galnetix.Tests;

// Runs the example as its users do: the backend stand-in (here in-process, on a free port) and the
// example as its own process with http_proxy pointing at it, fed a command script.
public static class ExampleRun
{
	static readonly Lazy<int> ServerPort = new(() =>
	{
		// The shared server's live and live house keep waiting for the whole run (about 100 hours more
		// than data.json says): tests of their status changes start a server of their own.
		string data = Path.Combine(Directory.CreateTempSubdirectory("galnetix-server-").FullName, "data.json");
		File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")).Replace("\"waitSeconds\": ", "\"waitSeconds\": 3600"));
		WebApplication app = ServerApp.Build(0, data);
		app.StartAsync().Wait();
		return ServerApp.Port(app);
	});

	public static string Proxy => "http://127.0.0.1:" + ServerPort.Value;

	// A fresh device folder, or the given one to run the app again on the same device.
	public static string NewDevice() => Directory.CreateTempSubdirectory("galnetix-").FullName;

	public static string Run(string script, string device = null)
	{
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			WorkingDirectory = device ?? NewDevice(),
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		psi.Environment["http_proxy"] = Proxy;
		using var p = Process.Start(psi);
		var err = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(script);
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output + err.Result;
	}
}
