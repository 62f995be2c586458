/*
 * On click plays the button sound, adds the alert sound when numberOfFlowerShopOrders is above
 * one, then lets GameManager check the order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlowerShopCheckButtonClick : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
		if (GameManager.instance.numberOfFlowerShopOrders > 1)
		{
			SoundManager.Instance.PlaySound(SoundManager.Instance.alert);
		}
		GameManager.instance.CheckButtonClick();
	}
}
