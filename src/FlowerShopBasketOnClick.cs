/*
 * Handles a click on a basket choice in the flower shop: if GameManager accepts its sprite, the
 * basket type becomes active, the matching Made slot shows this sprite and completion is checked;
 * a wrong pick flashes the order's red cover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlowerShopBasketOnClick : MonoBehaviour, IPointerClickHandler {
	public BasketType basketType;
	public void OnPointerClick(PointerEventData eventData)
	{
		if (GameManager.instance.CheckIfCorrectSpriteClicked(this.gameObject.GetComponent<Image>().sprite))
		{
            GameManager.instance.ChangeBasket(basketType);
			if (basketType == BasketType.Type1) {
				// Made slots are found under this object's grandparent.
				this.transform.parent.parent.Find("Made/Type1/Basket").gameObject.SetActive(true);
				this.transform.parent.parent.Find("Made/Type1/Basket").GetComponent<Image>().sprite = this.transform.GetComponent<Image>().sprite;
			}
			else
			{
				this.transform.parent.parent.Find("Made/Type2/Basket").gameObject.SetActive(true);
				this.transform.parent.parent.Find("Made/Type2/Basket").GetComponent<Image>().sprite = this.transform.GetComponent<Image>().sprite;
			}
			GameManager.instance.CheckIfCreationDone();
			// Before the tutorial is passed, the canvas step is prompted unless the Type1 canvas
			// is already placed, in which case FSCheckMissing runs; only Type1 is looked at
			// because the tutorial order is always Type1.
			if (!GlobalVariables.FSTutorialPassed) {
				if(!this.transform.parent.parent.Find("Made/Type1/Canvas").gameObject.activeSelf){
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("canvas");
				}
				else
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().FSCheckMissing();
				}
			}
		}
		else
		{
            GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/RedCover").GetComponent<Animator>().SetTrigger("Flash");
		}

	}
}
