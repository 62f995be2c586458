/*
 * On a pointer click, plays the click sound, calls FinishLevel(false) if the level is a garden
 * decoration level, stops the level timer and unhooks GameManager's scene-loaded handler. It then
 * copies the two inspector flags into GlobalVariables and loads TransitionScene with Map stored as
 * the scene to load next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class BackToMapOnClick : MonoBehaviour, IPointerClickHandler
{
	public bool showBackInterStitial;
	public bool showCheckInterStitial;

    public void OnPointerClick(PointerEventData eventData)
    {
		SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
        if (GameManager.instance.levelType == LevelType.GardenDecoration)
        {
            GameManager.instance.FinishLevel(false);
        }
        GameManager.instance.StopTimerCoroutine();
        // Unsubscribing before the load keeps onSceneLoaded from running when the transition and
        // map scenes load.
        SceneManager.sceneLoaded -= GameManager.instance.onSceneLoaded;
		if (showBackInterStitial) {
			GlobalVariables.showBackInterstitial = true;
		} else {
			GlobalVariables.showBackInterstitial = false;
		}
		if (showCheckInterStitial) {
			GlobalVariables.showCheckInterstitial = true;
		} else {
			GlobalVariables.showCheckInterstitial = false;
		}

		// SceneToLoad is set before the load so the value is already in place when TransitionScene
		// starts.
		GlobalVariables.SceneToLoad = "Map";
		SceneManager.LoadScene ("TransitionScene");
    }
}
