/*
 * Handles a click on a card choice in the flower shop. An accepted card goes into the active
 * basket type's Made slot, Card or Card2, chosen by comparing the sprite with the order's two
 * cards; the basket slot is switched on if hidden and completion is checked. A wrong pick flashes
 * the order's red cover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlowerShopCardOnClick : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.CheckIfCorrectSpriteClicked(this.gameObject.GetComponent<Image>().sprite))
        {
            if (GameManager.instance.activeBasketType == BasketType.Type1)
            {
                // Order and Made each hold two card slots, located under this object's
                // grandparent.
                Transform order = this.transform.parent.parent.Find("Order/Type1/Card");
                Transform order2 = this.transform.parent.parent.Find("Order/Type1/Card2");
                Transform made = this.transform.parent.parent.Find("Made/Type1/Card");
                Transform made2 = this.transform.parent.parent.Find("Made/Type1/Card2");
				if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
				}
                // A card matching the order's first card fills Made Card; any other accepted card
                // fills Made Card2.
                if (order.GetComponent<Image>().sprite == this.gameObject.GetComponent<Image>().sprite)
                {
                    // Handles an order whose two cards are the same sprite. Example: order Card
                    // and Card2 both A; the first click on A fills only Made Card, the second
                    // finds Made Card active and Card2 equal, so it fills Made Card2 and rewrites
                    // Made Card with the same A.
                    if (made.gameObject.activeSelf && order2.GetComponent<Image>().sprite == this.gameObject.GetComponent<Image>().sprite)
                    {
						made2.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
						made2.gameObject.SetActive(true);
                    }

					made.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
					made.gameObject.SetActive(true);

                }
                else
                {
					// An order with Card A and Card2 B sends a click on B here.
					made2.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
					made2.gameObject.SetActive(true);
                }
            }
            else
            {
                Transform order = this.transform.parent.parent.Find("Order/Type2/Card");
                Transform made = this.transform.parent.parent.Find("Made/Type2/Card");
                Transform made2 = this.transform.parent.parent.Find("Made/Type2/Card2");
                Transform order2 = this.transform.parent.parent.Find("Order/Type2/Card2");
				if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
				}
                // Same matching as the Type1 branch, against the Type2 order and Made slots.
                if (order.GetComponent<Image>().sprite == this.gameObject.GetComponent<Image>().sprite)
                {
                    if (made.gameObject.activeSelf && order2.GetComponent<Image>().sprite == this.gameObject.GetComponent<Image>().sprite)
                    {
						made2.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
						made2.gameObject.SetActive(true);
                    }

					made.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
					made.gameObject.SetActive(true);
                }
                else
                {
					made2.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
					made2.gameObject.SetActive(true);
                }
            }
			GameManager.instance.CheckIfCreationDone();
			// During the tutorial the card prompt repeats until the Type1 Card2 slot is filled,
			// since the tutorial order asks for both cards; then FSCheckMissing runs.
			if (!GlobalVariables.FSTutorialPassed)
			{
				if(!this.transform.parent.parent.Find("Made/Type1/Card2").gameObject.activeSelf){
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("card");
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
