using System.Diagnostics;
using System.IO;
using System.Linq;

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

	public static string[] Screens(string[] lines)
	{
		return lines.Where(line => line.StartsWith("step ")).ToArray();
	}

	/// <summary>
	/// The part of each screen line that starts with the key, such as "scale" or "drawn".
	/// </summary>
	public static string[] Parts(string[] lines, string key)
	{
		return Screens(lines).Select(screen => screen.Split(" | ").First(part => part.StartsWith(key))).ToArray();
	}
}
