/*
 * Finishes map levels directly through GameManager and checks the finished and unlocked lists and
 * the next-to-play and last-finished values. It also checks that all of these are read back from
 * prefs as they were saved.
 */
using Xunit;

public class ProgressTests : HostTest
{
	static void Finish(int mapLevelNumber)
	{
		GameManager.instance.mapLevelNumber = mapLevelNumber;
		GameManager.instance.FinishLevel(false);
	}

	[Fact]
	public void FinishingListsALevelOnceAndUnlocksTheNext()
	{
		// Finishing level 1 twice lists it once and unlocks level 2.
		Finish(1);
		Finish(1);

		Assert.Equal(new[] { 1 }, GlobalVariables.finishedLevels);
		Assert.Equal(new[] { 1, 2 }, GlobalVariables.unlockedLevels);
		Assert.Equal(2, GlobalVariables.nextToPlay);
		Assert.Equal(1, GlobalVariables.lastFinished);
	}

	[Fact]
	public void UnlockingStopsAtFourAndNextToPlayNeverGoesBack()
	{
		// After finishing 3, 4 and then 1, the unlocked list holds 1 and 4 and nothing past four,
		// and last finished stays 4 although level 1 came last.
		Finish(3);
		Finish(4);
		Finish(1);

		Assert.Equal(new[] { 1, 4 }, GlobalVariables.unlockedLevels);
		Assert.Equal(4, GlobalVariables.nextToPlay);
		Assert.Equal(4, GlobalVariables.lastFinished);
		// Unlocking level 2 later still leaves next to play at 4.
		GameManager.instance.UnlockLevel(2);
		Assert.Equal(4, GlobalVariables.nextToPlay);
	}

	[Fact]
	public void ProgressIsReadBackAsSaved()
	{
		Finish(2);
		GlobalVariables.FSTutorialPass();
		// The in-memory state is cleared first, so the loads alone must restore the values
		// asserted below.
		GlobalVariables.unlockedLevels.Clear();
		GlobalVariables.finishedLevels.Clear();
		GlobalVariables.nextToPlay = GlobalVariables.lastFinished = 0;
		GlobalVariables.FSTutorialPassed = false;

		GlobalVariables.LoadUnlockedLevelsFromPrefs();
		GlobalVariables.LoadFinished();
		GlobalVariables.LoadNextToPlay();
		GlobalVariables.LoadLastFinished();
		GlobalVariables.LoadTutorialVars();

		// Level 2 is finished without ever being unlocked, so the list reads 1 and 3.
		Assert.Equal(new[] { 1, 3 }, GlobalVariables.unlockedLevels);
		Assert.Equal(new[] { 2 }, GlobalVariables.finishedLevels);
		Assert.Equal(3, GlobalVariables.nextToPlay);
		Assert.Equal(2, GlobalVariables.lastFinished);
		Assert.True(GlobalVariables.FSTutorialPassed);
	}
}
