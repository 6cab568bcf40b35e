/*
 * Starts the example once per test with scripted commands and checks fields of the screen lines it
 * prints. These fields are the step number, the button states and the Base, drawn, scale and
 * gesture parts. One test also checks the exit code when the steps file is bad.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void TimePastTheSegmentEndAfterAStepBackRestartsWithoutPause()
	{
		var (_, lines) = Run.Example("found\nnext\nnext\nwait 0.5\nprevious\n");

		// Only the last two Base parts are compared, so the screens printed for the earlier
		// commands don't affect the result.
		Assert.Equal(new[] { "Base 4.30 x0.5 plays", "Base 2.05 x0.5 plays" }, Run.Parts(lines, "Base").TakeLast(2));
	}

	[Fact]
	public void StepBoundsDisableTheButtonsAtTheEnds()
	{
		var (_, lines) = Run.Example("previous\nstep 5\nstep 0\n");

		// One more screen than commands comes back, so the first is the screen before any command;
		// previous, then step 0, stay at step 1.
		Assert.Equal(new[] { "step 1", "step 1", "step 6", "step 1" }, Run.Screens(lines).Select(screen => screen.Substring(0, 6)));
		Assert.Equal(new[] { "previous off next on", "previous off next on", "previous on next off", "previous off next on" },
			Run.Parts(lines, "previous"));
	}

	[Fact]
	public void ExtendedTrackingKeepsTheAnimationButHidesTheContent()
	{
		var (_, lines) = Run.Example("extended\n");

		Assert.StartsWith("Base 0.05 x0.5 plays", Run.Parts(lines, "Base").Last());
		Assert.Equal("drawn ", Run.Parts(lines, "drawn").Last());
		// Whole output lines are counted here, not screen parts.
		Assert.Equal(2, lines.Count(line => line == "Trackable Marker lost"));
	}

	[Fact]
	public void ZoomStopsAtZeroSoAFurtherPinchScalesLessOrNotAtAll()
	{
		string start = "touch 540 0 540 1920\n";
		var (_, lines) = Run.Example(start + "touch 540 910 540 1010\nrelease\n" + start + "touch 540 460 540 1460\nrelease\n" + start + "touch 540 910 540 1010\n");

		string[] scale = Run.Parts(lines, "scale");
		// Indices 2, 5 and 8 are the screens after each pinch: with the first screen before any
		// command, each round adds touch, pinch and release.
		Assert.Equal(new[] { "scale 0.1738", "scale 0.1436", "scale 0.1436" }, new[] { scale[2], scale[5], scale[8] });
	}

	[Fact]
	public void SwipeNeedsMoreThanFiftyFivePercentOfTheScreen()
	{
		var (_, lines) = Run.Example("touch 100 100\ntouch 690 100\ntouch 700 100\ntouch 700 1150\ntouch 700 1160\n");

		// Skip(2) drops the first screen and the first touch; Substring(8) removes "gesture ".
		// Moving 590 across gives a finder move and 600 a right swipe; 1050 down gives a finder
		// move and 1060 a top swipe.
		Assert.Equal(new[] { "OnFinderMove", "OnRightSwipe", "OnFinderMove", "OnTopSwipe" }, Run.Parts(lines, "gesture").Skip(2).Select(g => g.Substring(8)));
	}

	[Fact]
	public void StepWithNoTextFailsAtStart()
	{
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllText(file, "<steps><step index=\"0\"/></steps>");
		var (exitCode, lines) = Run.Example("next\n", file);

		Assert.NotEqual(0, exitCode);
		Assert.Empty(Run.Screens(lines));
	}
}
