/*
 * Drives one garden lot through its stages: shovel, rake, water or fertilizer, seed, then repeated
 * growth steps that each ask for water or fertilizer, and finally a full-grown plant to reap. Each
 * call to ChangeImage or GrowPlant advances the stage, swaps sprites on the lot and its children,
 * and sets expectedToolType to the tool the new stage asks for. Child 0 holds the plant, child 1
 * the shovel or rake hint, child 2 the seed, water or fertilizer hint. CollectPlantProduct reports
 * the harvest and restarts the lot through ResetLot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLotImage : MonoBehaviour {
	public Sprite[] lotImages;
	public Sprite[] plantGrowthImagesFlowers;
	public Sprite[] plantGrowthImagesVegetables;
	public Sprite[] waterFertilizer;
	public Sprite[] showelRake;
	public Sprite fullGrownPlantSeedSprite;
	public Sprite fullGrownPlantSprite;
	/// <summary>
	/// Starts at the shovel, matching the hint ResetLot shows.
	/// </summary>
	public ToolType expectedToolType = ToolType.Showel;

	/// <summary>
	/// Stage counter; values 3 and 4 mark the seed and growing stages after the lot sprites are
	/// used up.
	/// </summary>
	int index;
	/// <summary>
	/// Counts growth sprites shown; once it passes the array end the plant is full grown.
	/// </summary>
	int plantGrowthIndex;

	/// <summary>
	/// -1 until the first draw; then 0 means water and 1 fertilizer, and it also indexes
	/// waterFertilizer.
	/// </summary>
	int waterFertilize = -1;

	/// <summary>
	/// Returns the lot to its first stage; hiding child 0 removes the plant, and both counters
	/// restart so the next ChangeImage shows lotImages[1].
	/// </summary>
	public void ResetLot()
	{
		this.gameObject.GetComponent<Image> ().sprite = lotImages [0];
		RemoveSeedWaterFertilizer ();
        this.transform.GetChild(0).gameObject.SetActive(false);
        index = 0;
		plantGrowthIndex = 0;
		expectedToolType = ToolType.Showel;
		ShowShowel ();
	}

	public void ChangeImage () 
	{
		// Example with three lot sprites: from 0 the lot shows lotImages[1] and the rake; from 1
		// it shows lotImages[2], drops the rake, asks for water or fertilizer and skips index to
		// 3, so the next call takes the seed branch.
		if (index < lotImages.Length - 1)
		{
            this.gameObject.GetComponent<Image>().sprite = lotImages[++index];
			RemoveShowelRake ();
			ShowRake ();
			if (index == 2)
			{
				RemoveShowelRake ();
				WaterOrFertilizeChange ();
				index++;
			}
		}
		else if (index == 3)
		{
			index++;
			ShowSeed ();
			//tutorial stuff
			if (!GlobalVariables.GFTutorialPassed && !GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/Tools/SeedsFlowers").gameObject.activeSelf) {
				GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation("seed");
			}
			expectedToolType = ToolType.Seeds;
		}
		else if (index == 4)
		{
			GrowPlant ();
		}
	}

	public void GrowPlant () 
	{
		// Flowers use the flower sprites; any other plant type uses the vegetable sprites.
		if (GameManager.instance.typeOfPlants == TypeOfPlants.Flowers)
		{
			// Each call shows the next growth sprite and asks for water or fertilizer again; with
			// three flower sprites, the fourth call shows the full-grown plant.
			if (plantGrowthIndex < plantGrowthImagesFlowers.Length)
			{
                this.transform.GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(0).GetComponent<Image>().sprite = plantGrowthImagesFlowers[plantGrowthIndex++];
				WaterOrFertilizeChange ();
			}
			else
			{
				this.transform.GetChild(0).GetComponent<Image>().sprite = fullGrownPlantSprite;
				expectedToolType = ToolType.ReapingHook;
				// Only the flower branch plays the reap animation and calls GFTutorialPass.
				if (!GlobalVariables.GFTutorialPassed) {
					GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation("reap");
					GlobalVariables.GFTutorialPass();
				}

				RemoveSeedWaterFertilizer ();
			}
		}
		else
		{
			if (plantGrowthIndex < plantGrowthImagesVegetables.Length)
			{
                this.transform.GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(0).GetComponent<Image>().sprite = plantGrowthImagesVegetables[plantGrowthIndex++];
				WaterOrFertilizeChange ();
			}
			else
			{
				this.transform.GetChild(0).GetComponent<Image>().sprite = fullGrownPlantSprite;
				expectedToolType = ToolType.ReapingHook;
				RemoveSeedWaterFertilizer ();
			}
		}
	}

	public void WaterOrFertilizeChange ()
	{
		this.transform.GetChild(2).gameObject.SetActive(true);
		// With int bounds the upper bound is excluded, so this yields 0 or 1.
		waterFertilize = Random.Range (0, 2);
		if (waterFertilize == 0)
		{
			expectedToolType = ToolType.Water;
		}
		else
		{
			expectedToolType = ToolType.Fertilizer;
		}
		// waterFertilizer[0] is shown when water is expected and [1] for fertilizer.
		this.transform.GetChild(2).GetComponent<Image>().sprite = waterFertilizer[waterFertilize];
		Color tempColor = this.transform.GetChild(2).GetComponent<Image>().color;
		tempColor.a = 0.8f;
		this.transform.GetChild(2).GetComponent<Image>().color = tempColor;
	}

	/// <summary>
	/// Shovel and rake share child 1; the shovel is drawn at 0.8 alpha, the rake fully opaque.
	/// </summary>
	public void ShowShowel ()
	{
        this.transform.GetChild(1).gameObject.SetActive(true);
        this.transform.GetChild(1).GetComponent<Image>().sprite = showelRake[0];
		Color tempColor = this.transform.GetChild(1).GetComponent<Image>().color;
		tempColor.a = 0.8f;
		this.transform.GetChild(1).GetComponent<Image>().color = tempColor;
	}

	public void ShowRake ()
	{
        this.transform.GetChild(1).gameObject.SetActive(true);
        this.transform.GetChild(1).GetComponent<Image>().sprite = showelRake[1];
		Color tempColor = this.transform.GetChild(1).GetComponent<Image>().color;
		tempColor.a = 1.0f;
		this.transform.GetChild(1).GetComponent<Image>().color = tempColor;
	}

	public void RemoveShowelRake ()
	{
        this.transform.GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// The seed hint reuses child 2, replacing any water or fertilizer hint.
	/// </summary>
	public void ShowSeed ()
	{
        this.transform.GetChild(2).gameObject.SetActive(true);
        this.transform.GetChild(2).GetComponent<Image>().sprite = showelRake[2];
		Color tempColor = this.transform.GetChild(2).GetComponent<Image>().color;
		tempColor.a = 0.8f;
		this.transform.GetChild(2).GetComponent<Image>().color = tempColor;
	}

	public void RemoveSeedWaterFertilizer ()
	{
        this.transform.GetChild(2).gameObject.SetActive(false);
	}
	/// <summary>
	/// Hands the grown plant's seed sprite to GameManager, plays the character's basket animation
	/// and restarts the lot.
	/// </summary>
	public void CollectPlantProduct()
	{
		GameManager.instance.RegisterFullGrowth (fullGrownPlantSeedSprite);
		GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().SetTrigger("Basket");
        ResetLot();
	}
}
