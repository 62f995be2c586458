/*
 * Plays the flower-shop level by clicking part buttons and compares the order with what is made,
 * part by part, by sprite name between the Order and Made branches of the view. It checks that the
 * tutorial hints each part in turn, that a ribbon not asked for is refused, and that three filled
 * orders finish the level.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FlowerShopTests : HostTest
{
	const string Body = "Canvas/FlowerShop/AnimationHolder/Body/";

	[Fact]
	public void TutorialLeadsThroughTheOrderPartByPart()
	{
		// The second card is held back, so the check button can be seen still hidden while the
		// order is incomplete.
		string output = Play("level FlowerShop 1 3", "call GameManager ResetBasket", "call GameManager GenerateOrder", "click Baskets/Basket1",
			"click Canvases/CanvasPink", "click Bouquets/Roses", "click Ribbons/RibbonRed", "click Cards/CardLove");
		Assert.False(Shown(Body + "CheckButton"));
		output += Play("click Cards/CardBirthday");

		// Collects the tutorial hint names in the order they were printed.
		var hints = Regex.Matches(output, @"\[anim\] Tutorial (\w+)").Select(match => match.Groups[1].Value);
		Assert.Equal(new[] { "basket", "canvas", "flowers", "ribbon", "card", "card", "card" }, hints);
		// Each made part must carry the same sprite as the ordered one; Card2 is the second card
		// slot.
		foreach (var part in new[] { "Basket", "Canvas", "Flowers", "Ribbon", "Card", "Card2" })
		{
			Assert.Equal(Sprite(Body + "Order/Type1/" + part), Sprite(Body + "Made/Type1/" + part));
		}
		Assert.True(Shown(Body + "CheckButton"));
		Assert.False(Shown(Body + "Tutorial"));
		Assert.True(GlobalVariables.FSTutorialPassed);
	}

	[Fact]
	public void ThreeOrdersMadeFromThePickButtonsFinishTheLevel()
	{
		GlobalVariables.FSTutorialPass();
		Play("level FlowerShop 4 3", "call GameManager StartTimer");
		// The counter on the order icon falls by one with each checked order, for example from 3
		// to 2 after the first.
		for (int ordersLeft = 3; ordersLeft > 0; ordersLeft--)
		{
			Play("call GameManager ResetBasket", "call GameManager GenerateOrder");
			// An order appears under Type1 or Type2. The asked-for sprite names are read from
			// whichever branch is active, and each button is clicked by the name it must match.
			string type = Shown(Body + "Order/Type1") ? "Type1/" : "Type2/";
			System.Func<string, string> asked = part => Sprite(Body + "Order/" + type + part);

			// A ribbon that is not asked for flashes the red cover and is not placed.
			Assert.Contains("[anim] RedCover Flash", Play("click Ribbons/" + (asked("Ribbon") == "RibbonRed" ? "RibbonBlue" : "RibbonRed")));
			// The refused ribbon leaves the made ribbon slot hidden.
			Assert.False(Shown(Body + "Made/" + type + "Ribbon"));

			Play("click Baskets/" + asked("Basket"), "click Canvases/" + asked("Canvas"), "click Bouquets/" + asked("Flowers"),
				"click Ribbons/" + asked("Ribbon"), "click Cards/" + asked("Card"));
			Assert.False(Shown(Body + "CheckButton"));
			Play("click Cards/" + asked("Card2"), "click CheckButton");
			Assert.Equal((ordersLeft - 1).ToString(), Text(Body + "Order/Icon/Text"));
		}
		// Three orders complete the level and unlock level 4.
		Assert.True(Shown("PopUps/PopUpLevelCompleteGardenDecoration"));
		Assert.Contains(4, GlobalVariables.unlockedLevels);
	}
}
