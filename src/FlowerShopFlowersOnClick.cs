/*
 * Handles a click on a flower choice in the flower shop. If GameManager accepts the sprite, it is
 * placed in the Made flowers slot of the active basket type, that basket slot is switched on if
 * still hidden, and completion is checked; a wrong pick flashes the order's red cover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlowerShopFlowersOnClick : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		if (GameManager.instance.CheckIfCorrectSpriteClicked(this.gameObject.GetComponent<Image>().sprite))
		{
            // The flowers go to the basket type set by GenerateOrder or the last basket click.
            if (GameManager.instance.activeBasketType == BasketType.Type1)
            {
				this.transform.parent.parent.Find("Made/Type1/Flowers").gameObject.SetActive(true);
				this.transform.parent.parent.Find("Made/Type1/Flowers").GetComponent<Image>().sprite = this.transform.GetComponent<Image>().sprite;
				if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
				}
            }
            else
            {
				this.transform.parent.parent.Find("Made/Type2/Flowers").gameObject.SetActive(true);
				this.transform.parent.parent.Find("Made/Type2/Flowers").GetComponent<Image>().sprite = this.transform.GetComponent<Image>().sprite;			
				if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
				}
            }
			GameManager.instance.CheckIfCreationDone();
			// During the tutorial the next prompt is the ribbon step, or FSCheckMissing if the
			// Type1 ribbon is already placed.
			if (!GlobalVariables.FSTutorialPassed)
			{
				if(!this.transform.parent.parent.Find("Made/Type1/Ribbon").gameObject.activeSelf){
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("ribbon");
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
