using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The TransitionScene's script: shows the interstitial that the last button asked for, then loads
/// GlobalVariables.SceneToLoad.
/// </summary>
public class TransitionLoader : MonoBehaviour
{
	void Start()
	{
		if (GlobalVariables.showBackInterstitial || GlobalVariables.showCheckInterstitial)
		{
			AdsManager.Instance.ShowInterstitial();
		}
		SceneManager.LoadScene(GlobalVariables.SceneToLoad);
	}
}
