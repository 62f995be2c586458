/*
 * Checks that each decoration slot cycles through its images and is saved to player prefs and
 * restored on the next visit. It also checks that leaving by the map button or the back key marks
 * the level finished with an interstitial, in a different order for each way out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GardenDecorationTests : HostTest
{
	[Fact]
	public void SlotCyclesIsSavedAndRestoredOnTheNextVisit()
	{
		Play("level GardenDecoration 1 4");
		Assert.Equal("Fountain3", Sprite("ChangeButtons/Fountain"));

		// The fountain starts on Fountain3 and one change wraps it to Fountain1.
		Play("call Fountain ChangeImage");
		Assert.Equal("Fountain1", Sprite("ChangeButtons/Fountain"));
		// Three more changes bring the fountain back to Fountain1, one change moves the bench, and
		// the lamp is untouched, giving the saved string 0,0,2, that matches the images restored
		// below.
		Play("call Fountain ChangeImage", "call Fountain ChangeImage", "call Fountain ChangeImage", "call Bench ChangeImage");
		Assert.Equal("0,0,2,", PlayerPrefs.GetString("GD1"));

		// Going to the Map and loading the level again reads the saved slots back.
		Play("scene Map", "level GardenDecoration 1 4");
		Assert.Equal("Fountain1", Sprite("ChangeButtons/Fountain"));
		Assert.Equal("Bench1", Sprite("ChangeButtons/Bench"));
		Assert.Equal("Lamp3", Sprite("ChangeButtons/Lamp"));
	}

	[Fact]
	public void MapButtonFinishesTheLevelAndGoesThroughTheTransitionWithAnInterstitial()
	{
		string output = Play("level GardenDecoration 1 4", "click Canvas/ButtonMap");

		// The map button passes through TransitionScene, where the interstitial shows before the
		// Map loads.
		Assert.EndsWith("[scene] TransitionScene\n[ad] interstitial\n[scene] Map", output.Trim());
		Assert.Contains(4, GlobalVariables.finishedLevels);
		Assert.True(GlobalVariables.showBackInterstitial);
	}

	[Fact]
	public void BackFinishesTheLevelAndGoesToTheMapWithAnInterstitial()
	{
		string output = Play("level GardenDecoration 1 4", "key escape");

		// Back loads the Map straight away, and the interstitial comes after it.
		Assert.EndsWith("[scene] Map\n[ad] interstitial", output.Trim());
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
		Assert.Contains(4, GlobalVariables.finishedLevels);
	}
}
