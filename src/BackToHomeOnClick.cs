/*
 * On a pointer click, plays the shared button-click sound and then loads the Home scene directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class BackToHomeOnClick : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
		SceneManager.LoadScene("Home");
	}
}
