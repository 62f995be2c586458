/*
 * Runs the level logic of a gardening game as one persistent singleton. It loads the current
 * level's data, tracks progress, drives UI objects found by path under "Canvas", and records
 * completion in GlobalVariables. onSceneLoaded picks one of four loaders from levelType: cleaning,
 * decoration, growing flowers or flower shop. Each loader sets levelNumber, levelType and that
 * mode's current level before player actions arrive through calls such as RegisterAction,
 * RegisterFullGrowth, CheckIfCreationDone and CheckButtonClick. The timed modes share the timer
 * field with the TimerCountdown coroutine. Every mode ends in FinishLevel, which saves progress
 * and unlocks the next map level.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{

/// <summary>
/// Set by the first Awake; any later copy destroys its own GameObject, so other scripts reach the
/// manager through this field.
/// </summary>
public static GameManager instance = null;
	
public LevelType levelType;

/// <summary>
/// One-based index into the per-mode level arrays (array slot levelNumber - 1) and part of the "GD"
/// prefs key, so it must stay between 1 and the array length.
/// </summary>
public int levelNumber;

    /// <summary>
    /// Map slot whose progress FinishLevel records; kept separate from levelNumber, which only
    /// selects data within a mode.
    /// </summary>
    public int mapLevelNumber;

    public TypeOfPlants typeOfPlants;

    // TimerCountdown in seconds
    public int timer;

    public CleaningGardenLevel[] cleaningGardenLevels;
    public GardeningFlowersLevel[] gardeningFlowersLevels;
    /// <summary>
    /// Countdown seconds per gardening level, read at the same index as gardeningFlowersLevels.
    /// </summary>
    public int[] gardeningFlowersTimes; 
    public GardenDecorationLevel[] gardenDecorationLevels;
    public FlowerShopLevel[] flowerShopLevels;
    public MiniGameUnlockData[] miniGamesLevelUnlock;

    public BasketType activeBasketType;

    /// <summary>
    /// Flower-shop orders still to deliver; starts at 3 when a shop level loads and ends the level
    /// when it reaches 0.
    /// </summary>
    public int numberOfFlowerShopOrders;

    public BasketType activeOrderType;

    // Current CleaningGarden Level
    private CleaningGardenLevel currentCGLevel;
    // Current GardeningFlowers Level
	private GardeningFlowersLevel currentGFLevel;
	// Current FlowerShop Level
    private FlowerShopLevel currentFSLevel;
    // Current GardenDecoration Level
    private GardenDecorationLevel currentGDLevel;

	// Index of current instruction for cleaning garden
	private int currentInstructionIndex = 0;
	// Private list of ordered tools based on required actions
	List<ToolType> ToolsOrder;

    /// <summary>
    /// Handle to the running countdown, kept so StartTimer and StopTimerCoroutine can cancel it.
    /// </summary>
    public Coroutine timerCoroutine;

    public void Awake(){
        if (instance == null){
            instance = this;
		}
        else{
            DestroyImmediate(this.gameObject);
		}
		// Runs in both branches on whichever object holds instance, so the surviving manager
		// outlives scene loads.
		DontDestroyOnLoad(instance);
        ToolsOrder = new List<ToolType>();
        // Fixed tool sequence for cleaning levels; RegisterAction walks it to choose the next
        // tool, and a level's instructions are read by the same position.
        ToolType[] types = { ToolType.Rake, ToolType.Broom, ToolType.Clippers, ToolType.CleaningLiquid, ToolType.Sponge, ToolType.Duster };
        foreach (var tt in types)
        {
            ToolsOrder.Add(tt);
        }
	}

	// Use this for initialization
	public void Start () {

	}

    /// <summary>
    /// Scene-load handler that rebuilds the level picked by levelType and levelNumber, so both must
    /// be set before the scene loads.
    /// </summary>
    public void onSceneLoaded(Scene scene, LoadSceneMode mode)
    {
		Debug.Log("Handler OnSceneLoaded (ucitava nivo)");
		switch (levelType) {
			case LevelType.CleaningGarden:
				LoadCleaningGardenLevel (levelNumber);
				break;
			case LevelType.FlowerShop:
				LoadFlowerShopLevel (levelNumber);
				break;
			case LevelType.GardenDecoration:
				LoadGardenDecorationLevel (levelNumber);
				break;
			case LevelType.GardeningFlowers:
				LoadGardeningFlowersLevel (levelNumber);
				break;
			default:
				break;
		}
    }

    /// <summary>
    /// No-op when no countdown has started; the handle is not cleared after stopping.
    /// </summary>
    public void StopTimerCoroutine(){
        if (timerCoroutine != null){
            StopCoroutine(timerCoroutine);
        }
	}

    /// <summary>
    /// The countdown coroutine is started by name and reads the timer field on every tick.
    /// </summary>
    public void StartTimer()
    {
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }
        timerCoroutine = StartCoroutine("TimerCountdown");
    }

    /// <summary>
    /// Marks mapLevelNumber finished and advances map progress; both the cleaning and gardening
    /// wins and the escape handler call it.
    /// </summary>
    public void FinishLevel(bool showPopUp)
    {
        // Detaches the scene-load handler, so later scene loads stop rebuilding levels until it is
        // attached again.
        SceneManager.sceneLoaded -= onSceneLoaded;
        StopTimerCoroutine();
        // lastFinished keeps the highest map level finished, so replaying an earlier level never
        // lowers it.
        if(GlobalVariables.lastFinished < mapLevelNumber){
            GlobalVariables.lastFinished = mapLevelNumber;
        }
        GlobalVariables.SaveLastFinished();
        // Duplicate entries are not added, and the list is saved only when it changes.
        if(!GlobalVariables.finishedLevels.Contains(mapLevelNumber)){
            GlobalVariables.finishedLevels.Add(mapLevelNumber);
            GlobalVariables.SaveFinished();
		}
        if(showPopUp){
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.FindChild("PopUps/PopUpLevelCompleteGardenDecoration").gameObject);
        }
        // Only map levels below 4 unlock a successor. Example: finishing map level 2 with
        // nextToPlay 2 calls UnlockLevel(3), which sets nextToPlay to 3.
        if (GlobalVariables.nextToPlay < mapLevelNumber + 1 && mapLevelNumber < 4)
        {
            UnlockLevel(mapLevelNumber + 1);
        }
        // Also covers a next level unlocked earlier: with level 3 already unlocked and nextToPlay
        // 1, finishing level 2 moves nextToPlay to 3.
        if (GlobalVariables.unlockedLevels.Contains(mapLevelNumber + 1) && GlobalVariables.nextToPlay < mapLevelNumber + 1)
        {
            GlobalVariables.nextToPlay = mapLevelNumber + 1;
        }
        GlobalVariables.SaveNextToPlay();
	}

    /// <summary>
    /// Adds a map level to the unlocked set and saves it. nextToPlay moves forward only when it
    /// points at the level just before, and nothing happens if the level is already unlocked.
    /// </summary>
    public void UnlockLevel(int levelToUnlock)
    {
		if (!GlobalVariables.unlockedLevels.Contains(levelToUnlock))
        {
            if(GlobalVariables.nextToPlay == levelToUnlock - 1){
                GlobalVariables.nextToPlay = levelToUnlock;
            }
            GlobalVariables.SaveNextToPlay();
            GlobalVariables.unlockedLevels.Add(levelToUnlock);
			GlobalVariables.SaveUnlockedLevelsToPrefs(); 
		}
	}

	/// <summary>
	/// Reports whether the current cleaning level still has objects for this tool, using the
	/// counters that DecreaseLeftNumberOfTrashType lowers.
	/// </summary>
	public bool HasNotCleanedObjects(ToolType type)
	{
		switch (type)
		{
			
			case ToolType.Broom:
				if (currentCGLevel.numberOfBroomable > 0)
				{
					return true;
				}
				return false;
			case ToolType.CleaningLiquid:
				if (currentCGLevel.numberOfStains > 0)
				{
					return true;
				}
				return false;
			case ToolType.Clippers:
				if (currentCGLevel.numberOfBranches > 0)
				{
					return true;
				}
				return false;
			case ToolType.Duster:
				if (currentCGLevel.numberOfWebs > 0)
				{
					return true;
				}
				return false;
			case ToolType.Rake:
				if (currentCGLevel.numberOfLeaves > 0)
				{
					return true;
				}
				return false;
			case ToolType.Sponge:
				if (currentCGLevel.numberOfFoams > 0)
				{
					return true;
				}
				return false;
			// Every tool not listed above, such as Hand, maps to the general trash counter.
			default:
                if (currentCGLevel.numberOfTrash > 0)
				{
					return true;
				}
				return false;
		}
	}

	// Call when action with active tooltype is performed (masks over the object are cleared)
	public void RegisterAction(ToolType type)
	{
        // Looked up before the counters change; tool buttons are children of this object, named
        // after the ToolType values.
        GameObject tools = GameObject.FindGameObjectWithTag("Tools");
		// Gives -1 for a tool outside ToolsOrder, such as Hand, so the later scan starts from the
		// first tool.
		int index = ToolsOrder.IndexOf(type);

		// Lowers the count before the check below, so clearing the last object of this kind starts
		// the hand-over to the next tool.
		DecreaseLeftNumberOfTrashType(type);
		if (!HasNotCleanedObjects(type))
		{
			// Hand has no button under Tools to hide.
			if (type != ToolType.Hand)
			{
				tools.transform.FindChild(type.ToString()).gameObject.SetActive(false);
			}
			// The scan below starts after the finished tool. The instruction index moves one step
			// for it and one for each skipped tool that has nothing left.
			index++;
			currentInstructionIndex++;
            // Example: Rake finishes, Broom has 0 left and Clippers has 2. The index goes from 0
            // to 1, Broom is skipped (instruction index +1 more), and the Clippers button is
            // shown.
            for (int i = index; i< ToolsOrder.Count; i++)
			{
                if (HasNotCleanedObjects(ToolsOrder[i]))
                {
                    tools.transform.FindChild(ToolsOrder[i].ToString()).gameObject.SetActive(true);
					break;
				}
				currentInstructionIndex++;
			}
			UpdateInstructionText();
            if(!GlobalVariables.CGTutorialPassed)
            {
                GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(levelType);
            }
            SoundManager.Instance.PlaySound(SoundManager.Instance.particle);
            GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Sparkles").GetComponent<Animator>().SetTrigger("Sparkle");
        }
	}

	/// <summary>
	/// Lowers the counter that matches the tool. Counters are not clamped, so a surplus call takes
	/// them below zero.
	/// </summary>
	public void DecreaseLeftNumberOfTrashType(ToolType type)
	{
		switch (type)
		{
			case ToolType.Rake:
				currentCGLevel.numberOfLeaves--;
				break;
			case ToolType.Clippers:
				currentCGLevel.numberOfBranches--;
				break;
			case ToolType.Duster:
				currentCGLevel.numberOfWebs--;
				// For cleaning levels, finishing the level is triggered only here, when the web
				// counter reaches zero; Duster is the last tool in ToolsOrder.
				if (currentCGLevel.numberOfWebs <= 0)
				{
                    SoundManager.Instance.PlaySound(SoundManager.Instance.particle);
                    GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Sparkles").GetComponent<Animator>().SetTrigger("SparkleLevelComplete");
                    // Clearing level 1 also marks the cleaning tutorial as passed.
                    if (levelNumber == 1)
                    {
                        GlobalVariables.CGTutorialPass();
                    }
                    FinishLevel(true);
				}
				break;
			case ToolType.Broom:
				currentCGLevel.numberOfBroomable--;
				break;
			case ToolType.CleaningLiquid:
				currentCGLevel.numberOfStains--;
				break;
			case ToolType.Sponge:
				currentCGLevel.numberOfFoams--;
				break;
			default:
                currentCGLevel.numberOfTrash--;
				break;
		}
	}

	/// <summary>
	/// Sets up a cleaning level from the level's array entry. The counters lowered during play live
	/// on the object held in currentCGLevel.
	/// </summary>
	public void LoadCleaningGardenLevel(int level)
	{
		currentCGLevel = cleaningGardenLevels[level-1];
		levelNumber = level;
		levelType = LevelType.CleaningGarden;
		// Resets the index before UpdateInstructionText reads it, so the first instruction is
		// shown.
		currentInstructionIndex = 0;
		UpdateInstructionText();
        if (!GlobalVariables.CGTutorialPassed)
        {
            GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(levelType);
        }
    }

    /// <summary>
    /// Reloads the cleaning scene named after levelNumber; the level itself is rebuilt through the
    /// scene-load handler.
    /// </summary>
    public void RestartCleaningGardenLevel()
    {
        currentInstructionIndex = 0;
		SceneManager.LoadScene("CleaningGarden" + levelNumber);
	}

	/// <summary>
	/// Shows the hint cloud beside the tools in every case. Its text changes only while the index
	/// is within the instruction list, so past the end the last text shown stays.
	/// </summary>
	public void UpdateInstructionText()
	{
		if (currentCGLevel.instructions.Count > currentInstructionIndex)
		{
			GameObject.FindGameObjectWithTag("Tools").transform.parent.FindChild("HintCloud").GetChild(0).GetComponent<Text>().text = currentCGLevel.instructions[currentInstructionIndex];
		}
        GameObject.FindGameObjectWithTag("Tools").transform.parent.FindChild("HintCloud").gameObject.SetActive(true);
    }

	/// <summary>
	/// Decoration state is loaded from prefs first, and only a level marked decorated pushes its
	/// saved sprite choices onto the buttons.
	/// </summary>
	public void LoadGardenDecorationLevel(int level)
    {
        currentGDLevel = gardenDecorationLevels[level-1];
		levelNumber = level;
        levelType = LevelType.GardenDecoration;
        GameObject changeObjects = GameObject.FindGameObjectWithTag("ChangeButtons");
        // Must run after currentGDLevel and levelNumber are set, because it fills that level's
        // list under the key "GD" plus levelNumber.
        LoadDecorationFromPrefs();
        if (currentGDLevel.decorated)
        {
            for (int i = 0; i < changeObjects.transform.childCount; i++)
            {
                changeObjects.transform.GetChild(i).gameObject.GetComponent<ChangeDecoration>().ChangeImage(currentGDLevel.indexesOfSprites[i]);
            }
        }
	}

	/// <summary>
	/// Saves nothing for a level not yet flagged decorated. Otherwise it writes the sprite indexes
	/// as comma-terminated text, e.g. [2,0,1] becomes "2,0,1,".
	/// </summary>
	public void SaveDecorationToPrefs()
	{
        if (currentGDLevel.decorated)
        {
            string toSave = string.Empty;
            foreach (var item in currentGDLevel.indexesOfSprites)
            {
                toSave += item.ToString() + ',';
            }
            PlayerPrefs.SetString("GD" + levelNumber, toSave);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Rebuilds the sprite-index list, one entry per decoration button, from prefs if saved,
	/// otherwise from each button's default.
	/// </summary>
	public void LoadDecorationFromPrefs()
	{
		// Clears the list first, so repeated loads do not append to old entries.
		currentGDLevel.indexesOfSprites.Clear();
		if (PlayerPrefs.HasKey("GD"+ levelNumber))
		{
			currentGDLevel.decorated = true;
			int index;
			string data = PlayerPrefs.GetString("GD" + levelNumber);
			// Reads the saved text one character at a time; commas fail TryParse and are skipped,
			// so "2,0,1," yields [2,0,1].
			for (int i = 0; i< data.Length; i++){
				char j = data[i];
				if(int.TryParse(j.ToString(),out index)){
					currentGDLevel.indexesOfSprites.Add(index);
				}
			}
		}
        else
        {
            // With no saved data, each button starts at the last image in its images array.
            // decorated keeps its current value, so nothing is applied to the buttons yet.
            GameObject changeObjects = GameObject.FindGameObjectWithTag("ChangeButtons");
            for (int i = 0; i < changeObjects.transform.childCount; i++)
            {
                currentGDLevel.indexesOfSprites.Add(changeObjects.transform.GetChild(i).gameObject.GetComponent<ChangeDecoration>().images.Length - 1);
            }
        }
    }

	/// <summary>
	/// Must be called before SaveDecorationToPrefs writes anything for the level.
	/// </summary>
	public void FlagDecorated()
	{
            currentGDLevel.decorated = true;
    }

    /// <summary>
    /// index is a button position, in the same order as the ChangeButtons children.
    /// </summary>
    public void SetDecorationData(int index, int spriteIndex)
    {
        currentGDLevel.indexesOfSprites[index] = spriteIndex;
    }

    public int GetDecorationData(int index)
    {
        return currentGDLevel.indexesOfSprites[index];
    }

    /// <summary>
    /// Starts a growing level: flowers first, with the countdown running, the goal panel filled and
    /// the seed panels closed.
    /// </summary>
    public void LoadGardeningFlowersLevel(int level)
	{
        levelNumber = level;
        levelType = LevelType.GardeningFlowers;
        typeOfPlants = TypeOfPlants.Flowers;
        currentGFLevel = gardeningFlowersLevels[level - 1].Clone();
        // Shares this field with the running countdown, which decrements it each second.
        timer = gardeningFlowersTimes[level - 1];
        // StartTimer stops a countdown that is still running, so a restart counts down once.
        StartTimer();
        ResetSeedPanels();
        UpdateRequests(typeOfPlants);
        if (!GlobalVariables.GFTutorialPassed)
        {
            GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(levelType);
        }
        // Resets every lot and reloads the level's time. The countdown reads the field on each
        // tick, so it carries on from the reset value.
        ResetGardeningFlowersLevel();
        Transform lotHolder = GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/Lots");
        // Activates lot children 0 through level inclusive, i.e. level + 1 lots; for level 2 that
        // is three lots.
        for(int i = 0; i<=level; i++) {
            lotHolder.GetChild(i).gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// Also called when switching to vegetables, giving that phase the full level time again.
    /// </summary>
    public void ResetGardeningFlowersLevel()
    {
        Transform lotHolder = GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/Lots");
        for(int i = 0; i< lotHolder.childCount; i++) {
            lotHolder.GetChild(i).GetComponent<ChangeLotImage>().ResetLot();
        }
        timer = gardeningFlowersTimes[levelNumber - 1];
    }

    /// <summary>
    /// Hides every goal slot, then fills one slot per requested sprite with its image and "x" plus
    /// the count from the matching index, e.g. "x3". Needs at least as many slots as sprites.
    /// </summary>
    public void UpdateRequests(TypeOfPlants typeOfPlants)
    {
        GameObject gardeningGoal = GameObject.FindGameObjectWithTag("GardeningGoal");
        for (int i = 0; i < gardeningGoal.transform.childCount; i++)
        {
            gardeningGoal.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (typeOfPlants == TypeOfPlants.Flowers)
        {
            int i = 0;
            // The sprite list and the count array are read in parallel by position.
            foreach (var sprite in currentGFLevel.flowersToGrow)
            {
                gardeningGoal.transform.GetChild(i).gameObject.SetActive(true);
                gardeningGoal.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = sprite;
                gardeningGoal.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = "x" + currentGFLevel.timesToGrowFlowers[i];
                i++;
            }
        }
        else
        {
            int i = 0;
            foreach (var sprite in currentGFLevel.vegetablesToGrow)
            {
                gardeningGoal.transform.GetChild(i).gameObject.SetActive(true);
                gardeningGoal.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = sprite;
                gardeningGoal.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = "x" + currentGFLevel.timesToGrowVegetables[i];
                i++;
            }
        }
    }

    /// <summary>
    /// Called when a plant finishes growing. A matching sprite lowers its count, but never below
    /// zero; other sprites change nothing. The goal panel is refreshed and completion is checked
    /// either way.
    /// </summary>
    public void RegisterFullGrowth(Sprite s){
        if(typeOfPlants == TypeOfPlants.Flowers){
            if (currentGFLevel.flowersToGrow.Contains(s) && currentGFLevel.timesToGrowFlowers[currentGFLevel.flowersToGrow.IndexOf(s)] != 0)
            {
                currentGFLevel.timesToGrowFlowers[currentGFLevel.flowersToGrow.IndexOf(s)]--;
            }
            UpdateRequests(typeOfPlants);
            CheckProgressGF();
        }
        else {
            if (currentGFLevel.vegetablesToGrow.Contains(s) && currentGFLevel.timesToGrowVegetables[currentGFLevel.vegetablesToGrow.IndexOf(s)] != 0)
            {
                currentGFLevel.timesToGrowVegetables[currentGFLevel.vegetablesToGrow.IndexOf(s)]--;
            }
            UpdateRequests(typeOfPlants);
            CheckProgressGF();
        }
	}

    /// <summary>
    /// A phase counts as complete when no count is above zero; an empty count array also counts as
    /// complete.
    /// </summary>
    public void CheckProgressGF(){
        if(typeOfPlants == TypeOfPlants.Flowers)
        {
            bool completed = true;
            foreach (var timesGrow in currentGFLevel.timesToGrowFlowers)
            {
                if (timesGrow > 0)
                {
                    completed = false;
                    break;
                }
            }
            if (completed)
            {
                GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("GOOD JOB!", "NOW LETS GROW SOME FRUITS/VEGETABLES");
                // Switching type resets the lots, seed panels and goal panel for the vegetable
                // phase.
                ChangePlantType(TypeOfPlants.Vegetables);
                // Runs after ChangePlantType, whose reset has already restored the timer field.
                StopTimerCoroutine();
                GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterHappyDeparting");
            }
        } else
        {
            bool completed = true;
            foreach (var timesGrow in currentGFLevel.timesToGrowVegetables)
            {
                if (timesGrow > 0)
                {
                    completed = false;
                    break;
                }
            }
            if (completed)
            {
                GameObject.Find("Canvas").transform.FindChild("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterHappyDeparting");
                FinishLevel(true);
            }
        }

    }

    /// <summary>
    /// Updates the requests after typeOfPlants is set, so the goal panel shows the new plant set.
    /// </summary>
    public void ChangePlantType(TypeOfPlants type)
    {
        typeOfPlants = type;
        UpdateRequests(typeOfPlants);
        ResetSeedPanels();
        ResetGardeningFlowersLevel();
    }

    /// <summary>
    /// Closes both seed pickers, so no seed panel stays open when the level starts or the phase
    /// changes.
    /// </summary>
    public void ResetSeedPanels()
    {
        GameObject tools = GameObject.FindGameObjectWithTag("Tools");
        tools.transform.FindChild("SeedsFlowers").gameObject.SetActive(false);
        tools.transform.FindChild("SeedsVegetables").gameObject.SetActive(false);
    }

	/// <summary>
	/// Sets up a flower-shop level: first basket type, the level's time shown at once, three orders
	/// to fill and empty order and creation displays.
	/// </summary>
	public void LoadFlowerShopLevel(int level)
	{
		levelNumber = level;
		levelType = LevelType.FlowerShop;
		activeBasketType = BasketType.Type1;
		currentFSLevel = flowerShopLevels[level - 1];
        timer = currentFSLevel.time;
        UpdateTimerText();
        // Fixed at three orders per level, whatever the level's data holds.
        numberOfFlowerShopOrders = 3;
		ResetOrder();
		ResetCreation();
        UpdateOrderIcon();
        SoundManager.Instance.PlaySound(SoundManager.Instance.alert);
    }

	/// <summary>
	/// The creation is moved before activeBasketType changes, because ChangeBasketOfCreation uses
	/// the current value as the source.
	/// </summary>
	public void ChangeBasket(BasketType type)
	{
		if (activeBasketType != type)
		{
			ChangeBasketOfCreation();
			activeBasketType = type;
		}
	}

	/// <summary>
	/// Copies the bouquet being built from the active basket layout to the other one. Parts are
	/// matched by child name, and the five named sprites are copied; then the source parts are
	/// hidden.
	/// </summary>
	public void ChangeBasketOfCreation()
	{
		Transform type1 = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1");
		Transform type2 = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2");
		if (activeBasketType == BasketType.Type1)
		{
			for (int i = 0; i < type1.childCount; i++)
			{
                if (type1.GetChild(i).gameObject.activeSelf)
				{
					type2.FindChild(type1.GetChild(i).name).gameObject.SetActive(true);
				}
			}
			type2.FindChild("Canvas").GetComponent<Image>().sprite = type1.FindChild("Canvas").GetComponent<Image>().sprite;
			type2.FindChild("Flowers").GetComponent<Image>().sprite = type1.FindChild("Flowers").GetComponent<Image>().sprite;
			type2.FindChild("Ribbon").GetComponent<Image>().sprite = type1.FindChild("Ribbon").GetComponent<Image>().sprite;
            type2.FindChild("Card").GetComponent<Image>().sprite = type1.FindChild("Card").GetComponent<Image>().sprite;
            type2.FindChild("Card2").GetComponent<Image>().sprite = type1.FindChild("Card2").GetComponent<Image>().sprite;
            for (int i = 0; i < type1.childCount; i++)
			{
				type1.GetChild(i).gameObject.SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i < type1.childCount; i++)
			{
				if (type2.GetChild(i).gameObject.activeSelf)
				{
					type1.FindChild(type2.GetChild(i).name).gameObject.SetActive(true);
				}
			}

			type1.FindChild("Canvas").GetComponent<Image>().sprite = type2.FindChild("Canvas").GetComponent<Image>().sprite;
			type1.FindChild("Flowers").GetComponent<Image>().sprite = type2.FindChild("Flowers").GetComponent<Image>().sprite;
			type1.FindChild("Ribbon").GetComponent<Image>().sprite = type2.FindChild("Ribbon").GetComponent<Image>().sprite;
            type1.FindChild("Card").GetComponent<Image>().sprite = type2.FindChild("Card").GetComponent<Image>().sprite;
            type1.FindChild("Card2").GetComponent<Image>().sprite = type2.FindChild("Card2").GetComponent<Image>().sprite;
            for (int i = 0; i < type2.childCount; i++)
			{
				type2.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every part of both creation layouts and the check button, leaving nothing built.
	/// </summary>
	public void ResetCreation()
	{
		Transform type1 = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1");
		Transform type2 = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2");
		for (int i = 0; i < type1.childCount; i++)
		{
			type1.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < type2.childCount; i++)
		{
			type2.GetChild(i).gameObject.SetActive(false);
		}
		GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/CheckButton").gameObject.SetActive(false);
	}

	/// <summary>
	/// Empties only the basket of the active type; the other basket is left as it is.
	/// </summary>
	public void ResetBasket()
	{
		Transform basket;
		if (activeBasketType == BasketType.Type1)
		{
			basket = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type1");
		}
		else
		{
			basket = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type2");
		}
		for (int i = 0; i < basket.childCount; i++)
		{
			basket.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides both order layouts with all their parts, plus the order-count icon; UpdateOrderIcon
	/// brings the icon back.
	/// </summary>
	public void ResetOrder()
	{
		Transform type1 = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type1");
		for (int i = 0; i < type1.childCount; i++)
		{
			type1.GetChild(i).gameObject.SetActive(false);
		}
		type1.gameObject.SetActive(false);
		Transform type2 = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type2");
		for (int i = 0; i < type2.childCount; i++)
		{
			type2.GetChild(i).gameObject.SetActive(false);
		}
		type2.gameObject.SetActive(false);
		FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Icon").gameObject.SetActive(false);
	}

	/// <summary>
	/// Order contents come from the FlowerShopGenerateOrder component on the Order object, given
	/// the current levelNumber.
	/// </summary>
	public void GenerateOrder()
	{
		Transform order = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order");
		order.GetComponent<FlowerShopGenerateOrder>().GenerateOrder(levelNumber);
	}

	public void UpdateOrderIcon()
	{
		FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Icon").gameObject.SetActive(true);
		FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Icon/Text").GetComponent<Text>().text = numberOfFlowerShopOrders.ToString();
	}

	/// <summary>
	/// True when the sprite matches any visible part of the active order; hidden parts are ignored.
	/// </summary>
	public bool CheckIfCorrectSpriteClicked(Sprite sprite)
	{
		Transform order;
		if (activeOrderType == BasketType.Type1)
		{
			order = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type1");
		}
		else
		{
			order = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type2");
		}
		for (int i = 0; i < order.childCount; i++)
		{
			if (order.GetChild(i).gameObject.activeSelf)
			{
				if (order.GetChild(i).GetComponent<Image>().sprite == sprite)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks the creation against the active order and, on a match, shows the check button. Any
	/// mismatch returns quietly, leaving the button hidden.
	/// </summary>
	public void CheckIfCreationDone()
	{
        SoundManager.Instance.PlaySound(SoundManager.Instance.flowers);
        Transform creation;
		Transform order;
		if (activeOrderType == BasketType.Type1)
		{
			creation = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1");
			order = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type1");
		}
		else
		{
			creation = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2");
			order = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type2");
		}
		// Each visible order part needs a visible creation part of the same name with the same
		// sprite. Extra parts in the creation are not checked.
		for (int i = 0; i < order.childCount; i++)
		{
			string n = order.GetChild(i).gameObject.name;
			// A hidden order is treated as incomplete, so nothing can be confirmed before an order
			// is shown.
			if (!order.gameObject.activeSelf)
			{
				return;
			}
			if (order.GetChild(i).gameObject.activeSelf)
			{
				if (!creation.FindChild(n).gameObject.activeSelf)
				{
					return;
				}
				if (creation.FindChild(n).GetComponent<Image>().sprite != order.GetChild(i).GetComponent<Image>().sprite)
				{
					return;
				}
			}
		}
        GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/CheckButton").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Sparkles").GetComponent<Animator>().SetTrigger("SparkleFlowerShop");
        SoundManager.Instance.PlaySound(SoundManager.Instance.particle);
        GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().StopAnimation();
        if (levelNumber == 1)
        {
            GlobalVariables.FSTutorialPass();
        }
        // On the last order the countdown is stopped once the bouquet matches, so the time-up
        // popup cannot appear while it is being handed in.
        if (numberOfFlowerShopOrders == 1)
        {
            StopTimerCoroutine();
        }
    }

	/// <summary>
	/// Delivers the matched bouquet: one less order, the creation copied into the character's
	/// basket, the order and creation cleared, then an end-of-level check.
	/// </summary>
	public void CheckButtonClick()
	{
		numberOfFlowerShopOrders--;
		Transform made;
		Transform basket;
		if (activeOrderType == BasketType.Type1)
		{
			made = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1");
			basket = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type1");
			// Copies sprites by child index, so the Made and Basket layouts must list their parts
			// in the same order.
			for (int i = 0; i < made.childCount; i++)
			{
				basket.GetChild(i).GetComponent<Image>().sprite = made.GetChild(i).GetComponent<Image>().sprite;
				if (made.GetChild(i).gameObject.activeSelf)
				{
					basket.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			made = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2");
			basket = FindObjectOfType<Canvas>().transform.FindChild("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type2");
			for (int i = 0; i < made.childCount; i++)
			{
				basket.GetChild(i).GetComponent<Image>().sprite = made.GetChild(i).GetComponent<Image>().sprite;
				if (made.GetChild(i).gameObject.activeSelf)
				{
					basket.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterHappyDeparting");
        ResetOrder();
		UpdateOrderIcon();
		ResetCreation();
		CheckIfLevelDone();
	}

	/// <summary>
	/// Finishes once no orders remain, and marks the shop tutorial as passed when on level 1.
	/// </summary>
	public void CheckIfLevelDone()
	{
		if (numberOfFlowerShopOrders <= 0)
		{
			FinishLevel(true);
            if(levelNumber == 1)
            {
                GlobalVariables.FSTutorialPass();
            }
		}
	}

	/// <summary>
	/// Counts down the shared timer field once per second. Example: from 3 it shows 0:02 at once,
	/// then 0:01 and 0:00 a second apart, and one second later ends the level as timed out.
	/// </summary>
	public IEnumerator TimerCountdown()
	{
		// Values set in timer from outside take effect on the next pass, so resets during play
		// lengthen the running countdown.
		while (timer > 0)
		{
			timer--;
			UpdateTimerText();
			yield return new WaitForSeconds(1f);
		}
        // After the loop the mad-departure animation plays for the matching mode, and the time-up
        // popup is shown in every mode.
        if(levelType == LevelType.FlowerShop)
        {
            GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterMadDeparting");
        }
        if(levelType == LevelType.GardeningFlowers)
        {
            GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterMadDeparting");
        }
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.FindChild("PopUps/PopUpTimeUp").gameObject);
	}

	/// <summary>
	/// Writes timer as minutes and zero-padded seconds, e.g. 125 becomes "2 : 05". Does nothing
	/// when no object is tagged Timer.
	/// </summary>
	public void UpdateTimerText()
	{
        GameObject timerObject = GameObject.FindGameObjectWithTag("Timer");
		if (timerObject != null)
		{
			string minutes = (timer / 60).ToString();
			int s = timer % 60;
			string seconds = string.Empty;
			if (s < 10)
			{
				seconds = "0" + s;
			}
			else
			{
                seconds = s.ToString();
			}
            timerObject.transform.GetChild(0).GetComponent<Text>().text = minutes + " : " + seconds;
		}
	}

	/// <summary>
	/// Cleaning levels reload their scene; the other modes are rebuilt in place by calling their
	/// loader again.
	/// </summary>
	public void RestartLevel()
	{
		switch (levelType)
		{
			case LevelType.CleaningGarden:
				RestartCleaningGardenLevel();
				break;
			case LevelType.GardenDecoration:
				LoadGardenDecorationLevel(levelNumber);
				break;
			case LevelType.GardeningFlowers:
				LoadGardeningFlowersLevel(levelNumber);
				break;
			case LevelType.FlowerShop:
				LoadFlowerShopLevel(levelNumber);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Clears saved progress and reloads every global from the now-empty prefs, then deletes prefs
	/// again, so stored data ends up empty.
	/// </summary>
	public void ResetMap()
	{
		GlobalVariables.unlockedLevels.Clear();
		GlobalVariables.finishedLevels.Clear();
		PlayerPrefs.DeleteAll();
		GlobalVariables.LoadFinished();
		GlobalVariables.LoadUnlockedLevelsFromPrefs();
        GlobalVariables.LoadNextToPlay();
        GlobalVariables.LoadMiniGameType();
        GlobalVariables.LoadLastFinished();
        // Tutorial 
        GlobalVariables.LoadTutorialVars();
		PlayerPrefs.DeleteAll();
    }

    public Texture2D screen;

    /// <summary>
    /// Set by the first escape press on the Home scene; later presses there show no further
    /// interstitial.
    /// </summary>
    private bool systemBackPressedAppQuit = false;
    // Update is called once per frame
    public void Update () {
		// Escape behaviour depends on the active scene's name: Home, Map, the two mini-games, or
		// any other scene.
		if (Input.GetKeyUp ("escape")) {
			switch (SceneManager.GetActiveScene().name)
			{
				case "Home":
                    if (!systemBackPressedAppQuit)
                    {
                        AdsManager.Instance.ShowInterstitial();
                    }
                    systemBackPressedAppQuit = true;
					break;
				// On the map, escape goes back to the Home scene with no prompt.
				case "Map":
					SceneManager.LoadScene("Home");
					break;
				case "MemoryGame":
                    GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpDialog").gameObject);
                    break;
                case "MiniGameFruitSlice":
                    GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpDialog").gameObject);
                    break;
                // Any other scene is a level. Decoration levels leave at once; the other modes ask
                // first through the back-to-map dialog.
                default:
                    if(levelType != LevelType.GardenDecoration)
                    {
                        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpDialogBackToMap").gameObject);
                    } else
                    {
                        // The handler is attached before the Map load so it runs when that scene
                        // loads. FinishLevel(false) records leaving a decoration level as
                        // finished, with no popup.
                        SceneManager.sceneLoaded += GameObject.Find("Canvas").GetComponent<MenuManager>().ShowBackInterstitial;
                        FinishLevel(false);
                        SceneManager.LoadScene("Map");
                    }
                    break;
			}
		}
	}
}
