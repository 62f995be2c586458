using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the popups under the Canvas it is on.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public void ShowPopUpMenu(GameObject popUp)
	{
		popUp.SetActive(true);
	}

	public void ShowPopUpMessage(string title, string message)
	{
		Transform popUp = transform.Find("PopUps/PopUpMessage");
		popUp.Find("Title").GetComponent<Text>().text = title;
		popUp.Find("Message").GetComponent<Text>().text = message;
		ShowPopUpMenu(popUp.gameObject);
	}

	/// <summary>
	/// Hooked to sceneLoaded before leaving a level; shows the interstitial once the next scene is
	/// there, and unhooks itself.
	/// </summary>
	public void ShowBackInterstitial(Scene scene, LoadSceneMode mode)
	{
		SceneManager.sceneLoaded -= ShowBackInterstitial;
		AdsManager.Instance.ShowInterstitial();
	}
}
