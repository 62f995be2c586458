/*
 * Checks the menu flow. The managers exist once the host starts, two back presses on Home give a
 * single interstitial, and the map's reset and home buttons work. Back inside a mini-game or a
 * level opens a confirm dialog instead of leaving.
 */
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : HostTest
{
	[Fact]
	public void StartKeepsTheManagersAndBackOnHomeShowsOneInterstitial()
	{
		Assert.True(GameManager.instance != null && SoundManager.Instance != null && AdsManager.Instance != null);
		Assert.Equal("Home", SceneManager.GetActiveScene().name);
		// Two back presses on Home print exactly one interstitial line.
		Assert.Single(Regex.Matches(Play("key escape", "key escape"), @"\[ad\] interstitial"));
	}

	[Fact]
	public void ResetOnTheMapClearsTheProgressAndBackGoesHome()
	{
		// A finished level and a passed tutorial give the reset something to clear.
		GameManager.instance.mapLevelNumber = 1;
		GameManager.instance.FinishLevel(false);
		GlobalVariables.GFTutorialPass();

		string output = Play("scene Map", "click ButtonResetMap", "key escape");

		// Every value is reloaded from prefs, so the assertions check what was saved and not only
		// the in-memory state.
		GlobalVariables.LoadFinished();
		GlobalVariables.LoadUnlockedLevelsFromPrefs();
		GlobalVariables.LoadNextToPlay();
		GlobalVariables.LoadTutorialVars();
		Assert.Empty(GlobalVariables.finishedLevels);
		// After the reset only level 1 is unlocked, and it is next to play.
		Assert.Equal(new[] { 1 }, GlobalVariables.unlockedLevels);
		Assert.Equal(1, GlobalVariables.nextToPlay);
		Assert.False(GlobalVariables.GFTutorialPassed);
		Assert.EndsWith("[scene] Home", output.Trim());
	}

	[Fact]
	public void HomeButtonOnTheMapGoesHome()
	{
		Assert.EndsWith("[sound] buttonClick\n[scene] Home", Play("scene Map", "click ButtonHome").Trim());
	}

	[Fact]
	public void BackInAMiniGameOrALevelAsksFirst()
	{
		// Back opens a dialog and stays in the scene.
		Play("scene MemoryGame", "key escape");
		Assert.True(Shown("PopUps/PopUpDialog"));
		Assert.Equal("MemoryGame", SceneManager.GetActiveScene().name);

		Play("level FlowerShop 2 3", "key escape");
		Assert.True(Shown("PopUps/PopUpDialogBackToMap"));
		Assert.Equal("FlowerShop", SceneManager.GetActiveScene().name);
	}
}
