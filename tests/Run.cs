using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the built example as a user would: the commands on standard input, the screen on standard
/// output. The GUI's statics live for the process, so each test starts its own.
/// </summary>
static class Run
{
	public static (int ExitCode, string[] Lines) Example(string commands, string file = null)
	{
		var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Example.dll"));
		if (file != null)
		{
			start.ArgumentList.Add(file);
		}
		using Process process = Process.Start(start);
		process.StandardInput.Write(commands);
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.StandardError.ReadToEnd();
		process.WaitForExit();
		return (process.ExitCode, output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
	}
}
