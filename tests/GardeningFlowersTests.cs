/*
 * Grows plants on garden lots through the ChangeImage and CollectPlantProduct calls. It checks the
 * hint sprites, the goal count, the switch from flowers to vegetables, the tutorial animations and
 * the countdown timer.
 */
using System.Linq;
using Xunit;

public class GardeningFlowersTests : HostTest
{
	const string Body = "Canvas/GardeningFlowers/AnimationHolder/Body/";

	// Dig, rake, water or fertilize, seed, then water or fertilize at each growth step, then reap
	static string Grow(string lot)
	{
		// Six ChangeImage calls take a lot from undug to grown, and the last call reaps it; the
		// printed output is returned for the tutorial checks.
		return Play(Enumerable.Repeat("call " + lot + " ChangeImage", 6).Append("call " + lot + " CollectPlantProduct").ToArray());
	}

	[Fact]
	public void LotGoesFromDiggingToHarvest()
	{
		GlobalVariables.GFTutorialPass();
		Play("level GardeningFlowers 2 1");
		string hint2 = Body + "Lots/Lot0/Hint2";
		// An undug lot asks for Showel through its first hint.
		Assert.Equal("Showel", Sprite(Body + "Lots/Lot0/Hint1"));

		Play("call Lot0 ChangeImage");
		Assert.Equal("Rake", Sprite(Body + "Lots/Lot0/Hint1"));
		// Raked, watered, seeded, growing, growing: the seed or water or fertilizer is asked for
		foreach (bool seedAsked in new[] { false, true, false, false })
		{
			// Only the step after watering asks for the seed; the others ask for water or
			// fertilizer, and either one is accepted.
			Play("call Lot0 ChangeImage");
			Assert.True(Shown(hint2));
			Assert.Contains(Sprite(hint2), seedAsked ? new[] { "Seed" } : new[] { "Water", "Fertilizer" });
		}
		// After the four looped steps the plant is a bud; one more change grows the rose, hides
		// the need hint and raises the goal to x1.
		Assert.Equal("FlowerBud", Sprite(Body + "Lots/Lot0/Plant"));
		Play("call Lot0 ChangeImage");
		Assert.Equal("Rose", Sprite(Body + "Lots/Lot0/Plant"));
		Assert.False(Shown(hint2));
		Assert.Equal("x1", Text(Body + "GardeningGoal/Goal1/Count"));

		// Reaping brings the goal back to x0 and resets the lot to undug.
		Play("call Lot0 CollectPlantProduct");
		Assert.Equal("x0", Text(Body + "GardeningGoal/Goal1/Count"));
		Assert.Equal("LotUndug", Sprite(Body + "Lots/Lot0"));
	}

	[Fact]
	public void FlowersThenVegetablesFinishTheLevel()
	{
		GlobalVariables.GFTutorialPass();
		Play("level GardeningFlowers 1 2");
		// One flower meets the flower goal, and a message popup switches the goal to carrots.
		Grow("Lot0");
		Assert.Equal("GOOD JOB!", Text("PopUps/PopUpMessage/Title"));
		Assert.Equal("NOW LETS GROW SOME FRUITS/VEGETABLES", Text("PopUps/PopUpMessage/Message"));
		Assert.Equal("Carrot", Sprite(Body + "GardeningGoal/Goal1/Icon"));
		string timer = Text(Body + "Timer/Text");
		// While the popup is up the timer stands still, so three seconds leave its text unchanged
		// until StartTimer.
		Play("wait 3");
		Assert.Equal(timer, Text(Body + "Timer/Text"));

		Play("call GameManager StartTimer");
		Grow("Lot1");
		Assert.True(Shown("PopUps/PopUpLevelCompleteGardenDecoration"));
		Assert.Contains(3, GlobalVariables.unlockedLevels);
	}

	[Fact]
	public void TutorialShowsTheSeedAndTheReapingAndIsPassed()
	{
		// Without the tutorial passed beforehand, a single grow plays the showel, seed and reap
		// hints and passes it.
		string output = Play("level GardeningFlowers 1 1") + Grow("Lot0");

		Assert.Contains("[anim] Tutorial showel\n", output);
		Assert.Contains("[anim] Tutorial seed\n", output);
		Assert.Contains("[anim] Tutorial reap\n", output);
		Assert.True(GlobalVariables.GFTutorialPassed);
	}

	[Fact]
	public void TimerCountsDownOnceASecondAfterARestartAndRunsOut()
	{
		GlobalVariables.GFTutorialPass();
		Play("level GardeningFlowers 1 1");
		Assert.Equal("0 : 59", Text(Body + "Timer/Text"));

		// Five seconds run, then the restart sets the timer back, so two more seconds show 0 : 58
		// rather than a value carried on from before the restart.
		Play("wait 5", "call GameManager RestartLevel", "wait 2");
		Assert.Equal("0 : 58", Text(Body + "Timer/Text"));

		// Fifty-eight more seconds do not end the level; the next second runs the timer out, plays
		// the departing animation and shows the time-up popup.
		string output = Play("wait 58");
		Assert.DoesNotContain("CharacterMadDeparting", output);
		output = Play("wait 1");
		Assert.Contains("[anim] AnimationHolder CharacterMadDeparting", output);
		Assert.True(Shown("PopUps/PopUpTimeUp"));
	}
}
