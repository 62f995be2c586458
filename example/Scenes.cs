/*
 * Builds, in code, the objects each scene needs as it loads, and fills the GameManager with small
 * level tables. Build gives every scene a Canvas with a MenuManager and hidden popups, then
 * switches on the scene name to add that scene's view under Canvas/<view>/AnimationHolder/Body,
 * plus Home and Map buttons. TransitionScene gets only its loader, and scenes with other names,
 * such as Home, get only the canvas and popups. Sprites come from a cache keyed by name, so the
 * sprite lists on a component and the images on its pick buttons hold the very same Sprite
 * objects. Children are made in a fixed order, because scripts find the first active child or read
 * parts by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The objects of each scene, built by the host as the scene loads, and the level data of the
/// GameManager. The art is blank named sprites.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Lives for the whole process, so a name keeps its sprite across scene loads.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	// One sprite asset for each name, wherever it is used
	static Sprite S(string name)
	{
		if (!sprites.ContainsKey(name))
		{
			sprites[name] = new Sprite(name);
		}
		return sprites[name];
	}

	/// <summary>
	/// Keeps the order of the names: S("A", "B") gives the sprites for A then B.
	/// </summary>
	static Sprite[] S(params string[] names)
	{
		return names.Select(S).ToArray();
	}

	public static void FillLevels(GameManager gameManager)
	{
		// Arguments run leaves, broomable, branches, stains, foams, webs. Level 2 has 2 leaves, 0
		// broomable, 2 branches, 0 stains, 1 foam and 2 webs. Two entries match the
		// CleaningGarden1 and CleaningGarden2 cases in Build.
		gameManager.cleaningGardenLevels = new[] { Cleaning(1, 1, 0, 1, 0, 1), Cleaning(2, 0, 2, 0, 1, 2) };
		gameManager.gardeningFlowersLevels = new[] {
			new GardeningFlowersLevel { flowersToGrow = new List<Sprite> { S("Rose") }, timesToGrowFlowers = new[] { 1 }, vegetablesToGrow = new List<Sprite> { S("Carrot") }, timesToGrowVegetables = new[] { 1 } },
			new GardeningFlowersLevel { flowersToGrow = S("Rose", "Tulip").ToList(), timesToGrowFlowers = new[] { 1, 1 }, vegetablesToGrow = new List<Sprite> { S("Carrot") }, timesToGrowVegetables = new[] { 2 } }
		};
		// One entry per gardening level.
		gameManager.gardeningFlowersTimes = new[] { 60, 90 };
		// A single decoration level with no sprite indexes yet.
		gameManager.gardenDecorationLevels = new[] { new GardenDecorationLevel { indexesOfSprites = new List<int>() } };
		// Four flower shop levels, each 10 less than the one before, from 120 down to 90.
		gameManager.flowerShopLevels = new[] { new FlowerShopLevel { time = 120 }, new FlowerShopLevel { time = 110 }, new FlowerShopLevel { time = 100 }, new FlowerShopLevel { time = 90 } };
	}

	static CleaningGardenLevel Cleaning(int leaves, int broomable, int branches, int stains, int foams, int webs)
	{
		// numberOfTrash stays 0, and the instructions follow the order of the Tools children built
		// in CleaningGarden.
		return new CleaningGardenLevel {
			numberOfLeaves = leaves, numberOfBroomable = broomable, numberOfBranches = branches,
			numberOfStains = stains, numberOfFoams = foams, numberOfWebs = webs,
			instructions = new List<string> { "Rake up the leaves", "Sweep the path", "Cut off the dry branches", "Wash off the stains", "Scrub off the foam", "Dust off the cobwebs" }
		};
	}

	public static void Build(Scene scene, LoadSceneMode mode)
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<MenuManager>();
		Transform popUps = Add(canvas.transform, "PopUps").transform;
		// The map button inside the decoration's level-complete popup asks for the check
		// interstitial.
		Add(Add(popUps, "PopUpLevelCompleteGardenDecoration", false).transform, "ButtonMap").AddComponent<BackToMapOnClick>().showCheckInterStitial = true;
		Add(popUps, "PopUpTimeUp", false);
		Add(popUps, "PopUpDialog", false);
		Add(popUps, "PopUpDialogBackToMap", false);
		Transform message = Add(popUps, "PopUpMessage", false).transform;
		Add(message, "Title").AddComponent<Text>();
		Add(message, "Message").AddComponent<Text>();
		switch (scene.name)
		{
			case "Map":
				Add(canvas.transform, "ButtonResetMap").AddComponent<ButtonResetMapOnClick>();
				break;
			case "TransitionScene":
				new GameObject("TransitionLoader").AddComponent<TransitionLoader>();
				// The transition scene gets no Home or Map button.
				return;
			case "CleaningGarden1":
			case "CleaningGarden2":
				CleaningGarden(Body(canvas, "CleaningGardenView"));
				break;
			case "GardeningFlowers":
				GardeningFlowers(Body(canvas, "GardeningFlowers"));
				break;
			case "GardenDecoration":
				GardenDecoration(Body(canvas, "GardenDecoration"));
				break;
			case "FlowerShop":
				FlowerShop(Body(canvas, "FlowerShop"));
				break;
			default:
				// Unlisted scenes keep just the canvas and popups.
				return;
		}
		Add(canvas.transform, "ButtonHome").AddComponent<BackToHomeOnClick>();
		// Map already is the map, so every other built scene gets a way back to it.
		if (scene.name != "Map")
		{
			Add(canvas.transform, "ButtonMap").AddComponent<BackToMapOnClick>().showBackInterStitial = true;
		}
	}

	/// <summary>
	/// The flag sets activeSelf only; a child of a hidden parent is still inactive in the
	/// hierarchy.
	/// </summary>
	static GameObject Add(Transform parent, string name, bool active = true)
	{
		GameObject added = new GameObject(name);
		added.transform.SetParent(parent);
		added.SetActive(active);
		return added;
	}

	/// <summary>
	/// Tagged objects are what FindGameObjectWithTag returns; TutorialScript finds "Tools" this
	/// way.
	/// </summary>
	static GameObject Add(Transform parent, string name, string tag)
	{
		GameObject added = Add(parent, name);
		added.tag = tag;
		return added;
	}

	static Transform Body(GameObject canvas, string view)
	{
		// Returns Body, three levels below the canvas.
		return Add(Add(Add(canvas.transform, view).transform, "AnimationHolder").transform, "Body").transform;
	}

	static void Tutorial(Transform body, bool active)
	{
		GameObject tutorial = Add(body, "Tutorial", active);
		tutorial.AddComponent<Animator>();
		tutorial.AddComponent<TutorialScript>();
	}

	static Transform Character(Transform body)
	{
		// Returns the inner AnimationHolder, so the flower shop can hang the basket under it.
		GameObject animationHolder = Add(Add(body, "CharacterHolder").transform, "AnimationHolder");
		animationHolder.AddComponent<Animator>();
		return animationHolder.transform;
	}

	static void Timer(Transform body)
	{
		Add(Add(body, "Timer", "Timer").transform, "Text").AddComponent<Text>();
	}

	static void CleaningGarden(Transform body)
	{
		// Every level has leaves, so the rake is the tool shown first.
		Transform tools = Add(body, "Tools", "Tools").transform;
		// Same order as the cleaning level's instructions.
		foreach (var tool in new[] { "Rake", "Broom", "Clippers", "CleaningLiquid", "Sponge", "Duster" })
		{
			// Only the rake is active, and TutorialScript hints at the first active tool.
			Add(tools, tool, tool == "Rake");
		}
		Add(Add(body, "HintCloud", false).transform, "Text").AddComponent<Text>();
		// Hidden until TutorialScript.PlayAnimation turns it on.
		Tutorial(body, false);
		Add(body, "Sparkles").AddComponent<Animator>();
	}

	static void GardeningFlowers(Transform body)
	{
		// The lots alternate a flower and a vegetable.
		Transform lots = Add(body, "Lots").transform;
		// Lot0 to Lot3, all hidden; the lot index picks its plant.
		string[] plants = { "Rose", "Carrot", "Tulip", "Tomato" };
		for (int i = 0; i < plants.Length; i++)
		{
			GameObject lot = Add(lots, "Lot" + i, false);
			lot.AddComponent<Image>();
			ChangeLotImage lotImage = lot.AddComponent<ChangeLotImage>();
			lotImage.lotImages = S("LotUndug", "LotDug", "LotRaked");
			lotImage.plantGrowthImagesFlowers = S("FlowerSprout", "FlowerBud");
			lotImage.plantGrowthImagesVegetables = S("VegetableSprout", "VegetableLeaves");
			lotImage.waterFertilizer = S("Water", "Fertilizer");
			lotImage.showelRake = S("Showel", "Rake", "Seed");
			// Both fields get one cached sprite, e.g. Lot1's are the same "Carrot" object.
			lotImage.fullGrownPlantSeedSprite = lotImage.fullGrownPlantSprite = S(plants[i]);
			foreach (var child in new[] { "Plant", "Hint1", "Hint2" })
			{
				Add(lot.transform, child).AddComponent<Image>();
			}
		}
		Transform tools = Add(body, "Tools", "Tools").transform;
		Add(tools, "SeedsFlowers", false);
		Add(tools, "SeedsVegetables", false);
		Transform goal = Add(body, "GardeningGoal", "GardeningGoal").transform;
		// Goal1 and Goal2, each with an icon image and a count text.
		for (int i = 1; i <= 2; i++)
		{
			Transform slot = Add(goal, "Goal" + i).transform;
			Add(slot, "Icon").AddComponent<Image>();
			Add(slot, "Count").AddComponent<Text>();
		}
		Tutorial(body, false);
		Character(body);
		Timer(body);
	}

	static void GardenDecoration(Transform body)
	{
		Transform buttons = Add(body, "ChangeButtons", "ChangeButtons").transform;
		foreach (var name in new[] { "Fountain", "Bench", "Lamp" })
		{
			GameObject slot = Add(buttons, name);
			ChangeDecoration change = slot.AddComponent<ChangeDecoration>();
			// Fountain1, Fountain2 and Fountain3 for the fountain, and so on.
			change.images = S(name + "1", name + "2", name + "3");
			change.image = slot.AddComponent<Image>();
			// A slot not decorated yet shows its last image.
			change.image.sprite = change.images[2];
		}
	}

	static void FlowerShop(Transform body)
	{
		Transform order = Add(body, "Order").transform;
		// Pick buttons below reuse these lists, so their sprites are these objects.
		FlowerShopGenerateOrder generate = order.gameObject.AddComponent<FlowerShopGenerateOrder>();
		generate.type1Baskets = S("Basket1", "Basket2");
		generate.type2Baskets = S("Basket3", "Basket4");
		generate.canvases = S("CanvasPink", "CanvasWhite");
		generate.flowers = S("Roses", "Tulips");
		generate.ribbons = S("RibbonRed", "RibbonBlue");
		generate.cards = S("CardLove", "CardBirthday");
		// Order/Type1 holds the tutorial's order.
		Parts(Add(order, "Type1", false).transform, "Basket1", "CanvasPink", "Roses", "RibbonRed", "CardLove", "CardBirthday");
		// Type2's parts carry no sprite.
		Parts(Add(order, "Type2", false).transform);
		Add(Add(order, "Icon", false).transform, "Text").AddComponent<Text>();
		Add(order, "RedCover").AddComponent<Animator>();
		// FSCheckMissing reads Order/Type1 and Made/Type1 from Tutorial's parent, which is this
		// Body.
		Transform made = Add(body, "Made").transform;
		Parts(Add(made, "Type1").transform);
		Parts(Add(made, "Type2").transform);
		Add(body, "CheckButton", false).AddComponent<FlowerShopCheckButtonClick>();
		Add(body, "Sparkles").AddComponent<Animator>();
		// Unlike the other views, the flower shop's tutorial starts active.
		Tutorial(body, true);
		Transform basket = Add(Character(body), "Basket").transform;
		Parts(Add(basket, "Type1").transform);
		Parts(Add(basket, "Type2").transform);
		// The pick buttons, a row for each part, two levels below Body
		foreach (var sprite in generate.type1Baskets)
		{
			// The first call creates the Baskets row; each button is named after its sprite, e.g.
			// Body/Baskets/Basket1.
			Pick(body, "Baskets", sprite).AddComponent<FlowerShopBasketOnClick>().basketType = BasketType.Type1;
		}
		foreach (var sprite in generate.type2Baskets)
		{
			Pick(body, "Baskets", sprite).AddComponent<FlowerShopBasketOnClick>().basketType = BasketType.Type2;
		}
		foreach (var sprite in generate.canvases)
		{
			// Canvas and ribbon buttons keep their sprite; the flowers and card buttons get none.
			Pick(body, "Canvases", sprite).AddComponent<FlowerShopCanvasOnClick>().canvas = sprite;
		}
		foreach (var sprite in generate.flowers)
		{
			Pick(body, "Bouquets", sprite).AddComponent<FlowerShopFlowersOnClick>();
		}
		foreach (var sprite in generate.ribbons)
		{
			Pick(body, "Ribbons", sprite).AddComponent<FlowerShopRibbonOnClick>().ribbonSprite = sprite;
		}
		foreach (var sprite in generate.cards)
		{
			Pick(body, "Cards", sprite).AddComponent<FlowerShopCardOnClick>();
		}
		Timer(body);
	}

	// The six parts of a bouquet, hidden, with the sprites given
	static void Parts(Transform parent, params string[] spriteNames)
	{
		// Same part names, in the same order, as FSCheckMissing walks.
		string[] parts = { "Basket", "Canvas", "Flowers", "Ribbon", "Card", "Card2" };
		for (int i = 0; i < parts.Length; i++)
		{
			// Sprites go by position and the rest stay empty: with one name only Basket gets a
			// sprite.
			Add(parent, parts[i], false).AddComponent<Image>().sprite = i < spriteNames.Length ? S(spriteNames[i]) : null;
		}
	}

	static GameObject Pick(Transform body, string row, Sprite sprite)
	{
		// Looks only directly under Body, and creates the row the first time it is missing.
		GameObject button = Add(body.Find(row) ?? Add(body, row).transform, sprite.name);
		button.AddComponent<Image>().sprite = sprite;
		return button;
	}
}
