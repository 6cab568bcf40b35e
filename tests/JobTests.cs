/*
 * Runs the built example on command scripts and checks parts of its screen lines, one test for
 * each behaviour. Main prints a screen before reading any command and one after each, so index 0
 * is the starting screen and index n follows the nth command.
 */
using System.Linq;
using Xunit;

/// <summary>
/// One test a job, each on a command script typed into the built example.
/// </summary>
public class JobTests
{
	[Fact]
	public void StepAnimationPausesAtSegmentEndThenRestartsAndFollowsTheStep()
	{
		var (_, lines) = Run.Example("found\nwait 4.1\nwait 1\nwait 0.2\nwait 4.2\nstep 1\n");

		string[] animation = Run.Parts(lines, "Base");
		// At speed 0.5 one frame of 0.1 s adds 0.05; Base halts at 2.05 with speed 0, just past
		// step 0's period end of 2, and wait 0.2 restarts it from 0 to 0.10.
		Assert.Equal("Base 0.05 x0.5 plays", animation[1]);
		Assert.Equal("Base 2.05 x0 plays", animation[2]);
		Assert.Equal("Base 2.05 x0 plays", animation[3]);
		Assert.Equal("Base 0.10 x0.5 plays", animation[4]);
		Assert.Equal("Base 2.05 x0 plays", animation[5]);
		Assert.Equal("Base 2.10 x0.5 plays", animation[6]);
	}

	[Fact]
	public void TrackingShowsTheContentWhileFoundAndHidesItWhenLost()
	{
		var (_, lines) = Run.Example("found\nextended\nfound\nlost\n");

		// Content is drawn only while the status is TRACKED; NOT_FOUND and EXTENDED_TRACKED both
		// leave the drawn list empty.
		Assert.Equal(new[] { "drawn ", "drawn Model(Metal) Occluder(Mask,Mask)", "drawn ", "drawn Model(Metal) Occluder(Mask,Mask)", "drawn " },
			Run.Parts(lines, "drawn"));
		Assert.All(Run.Parts(lines, "Base").Skip(1), part => Assert.EndsWith("x0.5 plays", part));
		Assert.Equal(new[] { "lost", "found", "lost", "found", "lost" },
			lines.Where(line => line.StartsWith("Trackable Marker ")).Select(line => line.Substring(17)));
	}

	[Fact]
	public void SetUpOnTheDeviceRemovesPlaceholdersAndMasksTheOccluder()
	{
		var (exitCode, lines) = Run.Example("found\n");

		Assert.Equal(0, exitCode);
		Assert.Equal("drawn Model(Metal) Occluder(Mask,Mask)", Run.Parts(lines, "drawn")[1]);
	}

	[Fact]
	public void GesturesZoomTheModelAndShowInTheGestureBox()
	{
		string spread = "touch 440 960 640 960\ntouch 340 960 740 960\nrelease\n";
		string pinch = "touch 340 960 740 960\ntouch 440 960 640 960\nrelease\n";
		string twist = "touch 440 960 640 960\ntouch 480 880 600 1040\nrelease\n";
		string move = "touch 440 960 640 960\ntouch 440 1060 640 1060\nrelease\n";
		string oneFinger = "touch 100 100\ntouch 200 100\ntouch 900 100\ntouch 100 100\ntouch 100 1300\ntouch 100 100\n";
		var (_, lines) = Run.Example(spread + spread + pinch + twist + move + oneFinger);

		string[] scale = Run.Parts(lines, "scale");
		// Screens 2, 5 and 8 follow the second touch of each spread and of the pinch: both spreads
		// raise the scale and the pinch lowers it.
		Assert.Equal(new[] { "scale 1.0908", "scale 1.1898", "scale 1.0818" }, new[] { scale[2], scale[5], scale[8] });
		string[] gesture = Run.Parts(lines, "gesture");
		Assert.Equal(new[] { "OnZoom", "OnFingerRotation", "OnDoubleFingerMove" }, new[] { gesture[8], gesture[11], gesture[14] }.Select(g => g.Substring(8)));
		// Skip(17) leaves the screens after the second to sixth one-finger touches; Substring(8)
		// drops the word gesture and its space.
		Assert.Equal(new[] { "OnFinderMove", "OnRightSwipe", "OnLeftSwipe", "OnTopSwipe", "OnBottomSwipe" }, gesture.Skip(17).Select(g => g.Substring(8)));
	}

	[Fact]
	public void BackKeyQuits()
	{
		var (exitCode, lines) = Run.Example("back\nnext\n");

		Assert.Equal(0, exitCode);
		Assert.Equal("quits", lines.Last());
		Assert.Single(Run.Screens(lines));
	}

	[Fact]
	public void ViewerPlaysTheNextClipAndWrapsAndPreviousWarns()
	{
		var (_, lines) = Run.Example("next\nnext\nnext\nprevious\n");

		Assert.Equal(new[] { "viewer none", "viewer 2", "viewer 3", "viewer 1", "viewer 1" }, Run.Parts(lines, "viewer"));
		Assert.Contains("warning: ClickOnPrevious", lines);
	}

	[Fact]
	public void MessageButtonFollowsTheAnchorExceptWhileCentered()
	{
		var (_, lines) = Run.Example("anchor 0 -700\nmessage\nanchor 0 -600\nmessage\nanchor 0 -500\n");

		// The button starts at Bottom's -800, follows each anchor, stays at 0,0 while centred, and
		// after the second message returns to the latest anchor.
		Assert.Equal(new[] { "message 0,-800", "message 0,-700", "message 0,0", "message 0,0", "message 0,-600", "message 0,-500" },
			Run.Parts(lines, "message"));
	}
}
