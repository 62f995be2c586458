/*
 * Drives the cleaning-garden level through typed host commands. It checks the visible tools and
 * the hint text to confirm that work is offered one tool at a time and that tools with nothing to
 * do are passed over. It also checks that the tutorial plays one animation per tool, and that a
 * restart gives back the full work counts.
 */
using System.Linq;
using Xunit;

public class CleaningGardenTests : HostTest
{
	const string Tools = "Canvas/CleaningGardenView/AnimationHolder/Body/Tools/";
	const string Hint = "Canvas/CleaningGardenView/AnimationHolder/Body/HintCloud/Text";

	/// <summary>
	/// Candidates are filtered in this fixed order, so an Equal assertion on the result checks the
	/// order as well as which tools appear; a tool whose object is inactive is left out.
	/// </summary>
	static string[] ToolsShown()
	{
		return new[] { "Rake", "Broom", "Clippers", "CleaningLiquid", "Sponge", "Duster" }.Where(tool => Shown(Tools + tool)).ToArray();
	}

	/// <summary>
	/// Sends the same tool action the given number of times in one Play call and drops what it
	/// prints.
	/// </summary>
	static void Use(string tool, int times)
	{
		Play(Enumerable.Repeat("call GameManager RegisterAction " + tool, times).ToArray());
	}

	[Fact]
	public void LevelIsClearedToolByToolSkippingToolsWithNoWork()
	{
		// A new host starts with no tutorial passed, so the tutorial is marked passed first to
		// keep it out of this level.
		GlobalVariables.CGTutorialPass();
		Play("level CleaningGarden 2 1");
		Assert.Equal("Rake up the leaves", Text(Hint));

		// Two rakes finish the raking, and the next tool shown is Clippers alone: Broom and
		// CleaningLiquid are never offered here.
		Use("Rake", 2);
		Assert.Equal(new[] { "Clippers" }, ToolsShown());
		Assert.Equal("Cut off the dry branches", Text(Hint));
		Use("Clippers", 2);
		Assert.Equal(new[] { "Sponge" }, ToolsShown());
		Assert.Equal("Scrub off the foam", Text(Hint));
		Use("Sponge", 1);
		// Duster is used although it is not shown, and one use of it is not yet enough, so the
		// popup stays hidden until the second.
		Use("Duster", 1);
		Assert.False(Shown("PopUps/PopUpLevelCompleteGardenDecoration"));

		Use("Duster", 1);
		Assert.Empty(ToolsShown());
		Assert.True(Shown("PopUps/PopUpLevelCompleteGardenDecoration"));
		// Completing the level unlocks level 2.
		Assert.Contains(2, GlobalVariables.unlockedLevels);
	}

	[Fact]
	public void TutorialPointsAtEachToolAndIsPassedWithTheLevel()
	{
		// Three tool actions leave the tutorial unpassed; the Duster action is the one that passes
		// it.
		string output = Play("level CleaningGarden 1 1", "call GameManager RegisterAction Rake", "call GameManager RegisterAction Broom",
			"call GameManager RegisterAction CleaningLiquid");
		Assert.False(GlobalVariables.CGTutorialPassed);
		output += Play("call GameManager RegisterAction Duster");

		Assert.Contains("[anim] Tutorial Rake\n[anim] Tutorial Broom\n", output);
		Assert.Contains("[anim] Tutorial CleaningLiquid\n", output);
		Assert.Contains("[anim] Tutorial Duster\n", output);
		Assert.True(GlobalVariables.CGTutorialPassed);
	}

	[Fact]
	public void RestartGivesBackTheFullCounts()
	{
		// After one rake, RestartLevel restores the counts, so a second single rake still leaves
		// Rake shown with its hint, whereas two rakes in a row moved on to Clippers.
		Play("level CleaningGarden 2 1", "call GameManager RegisterAction Rake", "call GameManager RestartLevel", "call GameManager RegisterAction Rake");

		Assert.Equal(new[] { "Rake" }, ToolsShown());
		Assert.Equal("Rake up the leaves", Text(Hint));
	}
}
