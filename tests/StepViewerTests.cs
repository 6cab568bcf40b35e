/*
 * Writes a six-step file and drives it with next, previous and step commands. Checks the text on
 * each screen, the button states and the speaker lines in order.
 */
using System.IO;
using System.Linq;
using Xunit;

public class StepViewerTests
{
	[Fact]
	public void ButtonsAndTogglesMoveBetweenStepsWithTextAndClip()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "<steps>" + string.Concat(Enumerable.Range(0, 6).Select(i => $"<step index=\"{i}\">Text {i}</step>")) + "</steps>");
		var (exitCode, lines) = Run.Example("next\nnext\nprevious\nstep 5\nnext\n", file);

		Assert.Equal(0, exitCode);
		string[] screens = Run.Screens(lines);
		Assert.Equal(new[] { "step 1: Text 0", "step 2: Text 1", "step 3: Text 2", "step 2: Text 1", "step 6: Text 5", "step 6: Text 5" },
			screens.Select(screen => screen.Split(" |")[0]));
		Assert.Equal(new[] { "previous off next on", "previous on next on", "previous on next on", "previous on next on", "previous on next off", "previous on next off" },
			Run.Parts(lines, "previous"));
		// Speaker lines come from all output lines, not from screens. Each move stops the playing
		// clip before the next one plays, and the last next at step 6 adds none.
		Assert.Equal(new[] { "plays step2", "stops step2", "plays step3", "stops step3", "plays step2", "stops step2", "plays step6" },
			lines.Where(line => line.StartsWith("speaker: ")).Select(line => line.Substring(9)));
	}
}
