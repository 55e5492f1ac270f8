/*
 * Checks each gameplay rule through the Host by loading a level by name and typing commands, then
 * reading objects back through Host.Find. Because engine state is static and each load clears the
 * object list, Player() and Audio() always see the level loaded last. Time keeps running across
 * tests, so assertions rely only on frame counts and never on absolute time.
 */
using UnityEngine;
using Xunit;

// The stand-in's state is static: the tests run one at a time, each from a level load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the example's host, and the branches they rest on.</summary>
public class JobTests {
	/// <summary>
	/// This resolves again on every call, so it returns the new component after any reload.
	/// </summary>
	static ChapterMechanics Player() => Host.Find("Player").GetComponent<ChapterMechanics>();

	static AudioSource Audio(string name) => Host.Find(name).GetComponent<AudioSource>();

	static Host Play(string level, params string[] commands) {
		Host host = new Host(level);
		foreach (string command in commands) {
			host.Command(command);
		}
		return host;
	}

	[Fact]
	public void WalkAndFace() {
		Play("Level-0", "touch Ground", "left 30");
		// Thirty frames is half a second, so moving one unit implies a speed of two units a
		// second.
		Assert.Equal(-1, Player().transform.position.x, 3);
		Assert.Equal(-1, Player().transform.localScale.x);
		Assert.True(Player().anim.GetBool("Walk"));
		// The one "wait" frame with the axis at zero is enough to clear Walk.
		Play("Level-0", "touch Ground", "left 30", "wait");
		Assert.False(Player().anim.GetBool("Walk"));
	}

	[Fact]
	public void JumpUpToMaxJumpThenLandAndLeaveGround() {
		Play("Level-0", "touch Ground", "space");
		// 9.5 is jumpForce 10 minus one frame of gravity, 30 × 1/60 = 0.5.
		Assert.Equal(9.5f, Player().vSpeed);
		Assert.Equal("hup", Audio("Player").clip.name);
		Assert.True(Audio("Player").isPlaying);
		Assert.True(Player().transform.position.y > 0);
		// Calling the engine directly runs a 1/30-second frame, which removes 30/30 = 1 from 9.5
		// to give 8.5.
		UnityEngine.Time.Frame(1f / 30);
		Assert.Equal(8.5f, Player().vSpeed, 4);
		Host host = Play("Level-0", "touch Ground", "space", "space", "space", "space");
		Assert.Equal(3, Player().jumpCount);
		// The fourth press adds no jump: the third sets 10, and two frames of 0.5 bring it to 9.
		Assert.Equal(9, Player().vSpeed);
		host.Command("touch Ground");
		Assert.Equal(0, Player().jumpCount);
		Assert.Equal(0, Player().vSpeed);
		host.Command("leave Ground");
		Assert.True(Player().anim.GetBool("Jump"));
	}

	[Fact]
	public void HoleReloadsTheLevelButInChapterFiveLoadsTheNext() {
		Host host = Play("Level-2");
		ChapterMechanics dying = Player();
		host.Command("touch Hole");
		Assert.True(dying.anim.GetBool("Dead"));
		Assert.Equal("Level-2", host.level);
		// A reload under the same level name still builds a new player, and the old component is
		// left behind.
		Assert.NotSame(dying, Player());
		host = Play("Level-5", "touch Hole");
		Assert.Equal("Level-6", host.level);
	}

	[Fact]
	public void AnswersLoadCreditsOrLevelSeven() {
		Assert.Equal("Credits", Play("Level-7", "touch CorrectAnswer").level);
		Assert.Equal("Level-7", Play("Level-3", "touch WrongAnswer").level);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(7)]
	public void ChaptersZeroAndSevenClearAtOnce(int chapter) {
		Play("Level-" + chapter, "wait");
		Assert.True(Player().checkClearCondition);
	}

	[Fact]
	public void ChapterOneClearsOnlyWalkingLeft() {
		Play("Level-1", "right 10");
		Assert.False(Player().checkClearCondition);
		Play("Level-1", "left");
		Assert.True(Player().checkClearCondition);
	}

	[Fact]
	public void ChapterTwoClearsAfterFiveStillSecondsAndMovingRestartsTheCount() {
		// 200 frames is about 3.3 seconds, below the five needed; adding 110 makes 310 still
		// frames, about 5.2 seconds, past the 300 needed.
		Host host = Play("Level-2", "wait 200", "right", "wait 200");
		Assert.False(Player().checkClearCondition);
		host.Command("wait 110");
		Assert.True(Player().checkClearCondition);
	}

	[Fact]
	public void ChapterThreeStartsUpsideDownAndSpaceFlips() {
		Host host = Play("Level-3", "wait");
		Assert.Equal(-30, Player().gravity);
		host.Command("space");
		Assert.Equal(30, Player().gravity);
		Assert.Equal(10, Player().jumpForce);
		Assert.Equal(180, Host.Find("Scenario").transform.rotation.z);
		host.Command("space");
		Assert.Equal(-30, Player().gravity);
		Assert.Equal(-1, Player().transform.localScale.y);
		host.Command("keypad0");
		Assert.Equal(-30, Player().gravity);
		Assert.Equal(3, Player().jumpCount);
		Assert.Equal(360, Host.Find("Scenario").transform.rotation.z);
	}

	[Fact]
	public void ChapterFourMirrorsInputShrinksGravityAndReversesJumpOnce() {
		// With the input mirrored, holding right for thirty frames moves one unit left.
		Play("Level-4", "touch Ground", "right 30");
		Assert.Equal(-1, Player().transform.position.x, 3);
		Play("Level-4", "wait", "wait");
		// Two frames scale gravity by 0.15 twice: 30 × 0.0225 = 0.675.
		Assert.Equal(30 * 0.15f * 0.15f, Player().gravity, 5);
		Assert.Equal(-1, Player().jumpForce, 5);
	}

	[Fact]
	public void QuittingIsCancelledOnlyInChapterSix() {
		// The cancelled quit still runs its frame, and the level asked for in it, Level-7, loads.
		Host host = Play("Level-6", "wait", "quit");
		Assert.False(host.quit);
		Assert.Equal("Level-7", host.level);
		Assert.True(Play("Level-5", "wait", "quit").quit);
	}

	[Fact]
	public void PortalGrowsAndClosesIntoTheNextLevelOnceCleared() {
		Host host = Play("Level-1", "wait 10");
		// After ten frames the portal has grown to 0.05.
		Assert.Equal(0.05f, Host.Find("Portal").transform.localScale.x, 4);
		host.Command("touch Portal");
		Assert.Equal("portal", Audio("Portal").clip.name);
		host.Command("leave Portal");
		host.Command("left");
		host.Command("touch Portal");
		Assert.Equal("closing", Audio("Portal").clip.name);
		Assert.False(Audio("Portal").loop);
		// The touch frame plus 55 waits makes 56 frames, and 10 more make 66, which brackets the
		// one-second closing clip at 60 frames.
		host.Command("wait 55");
		Assert.Equal("Level-1", host.level);
		host.Command("wait 10");
		Assert.Equal("Level-2", host.level);
	}

	[Fact]
	public void EndingSongLoopsOnceTheClipEnds() {
		// Forty frames is about 0.67 seconds, past the 0.5-second thanks clip.
		Play("Credits", "wait 40");
		Assert.Equal("ending", Audio("Music").clip.name);
		Assert.True(Audio("Music").loop);
		Assert.Equal(1, Audio("Music").volume);
	}

	[Fact]
	public void SignMirrorsTotalRotationPlusOneTimesOnceTouched() {
		Host host = Play("Level-0", "wait 3");
		Assert.Equal(1, Host.Find("Sign").transform.localScale.x);
		host.Command("touch Sign");
		// The flip already shows in the touch frame itself, and the later waits leave the scale at
		// -1.
		Assert.Equal(-1, Host.Find("Sign").transform.localScale.x);
		host.Command("wait 2");
		Assert.Equal(-1, Host.Find("Sign").transform.localScale.x);
		host.Command("wait");
		Assert.Equal(-1, Host.Find("Sign").transform.localScale.x);
	}

	[Fact]
	public void EyeBlinksTwiceEveryThirtyTwoFrames() {
		Host host = Play("Level-0");
		string shown = "";
		for (int frame = 0; frame < 37; frame++) {
			host.Command("wait");
			// The first letters of the sprite names "open" and "closed" turn each frame's sprite
			// into one character.
			shown += Host.Find("Eye").GetComponent<SpriteRenderer>().sprite.name[0];
		}
		// The expected pattern is four open frames and four closed frames twice, then sixteen open
		// frames, so the same cycle starts again at frame 33.
		Assert.Equal("ooooccccoooocccc" + new string('o', 16) + "ooooc", shown);
	}
}
