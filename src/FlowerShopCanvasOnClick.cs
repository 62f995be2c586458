/*
 * Handles a click on a canvas choice in the flower shop. If GameManager accepts the canvas sprite,
 * it is placed in the Made slot of the active basket type, that basket slot is switched on if
 * still hidden, and completion is checked; a wrong pick flashes the order's red cover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlowerShopCanvasOnClick : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// The sprite this button stands for, set in the inspector rather than read from this object's
    /// Image as the other pickers do.
    /// </summary>
    public Sprite canvas;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.CheckIfCorrectSpriteClicked(canvas))
        {
            // The canvas goes to whichever basket type was last activated by GenerateOrder or a
            // basket click.
            if (GameManager.instance.activeBasketType == BasketType.Type1)
            {
                this.transform.parent.parent.Find("Made/Type1/Canvas").gameObject.SetActive(true);
                this.transform.parent.parent.Find("Made/Type1/Canvas").GetComponent<Image>().sprite = canvas;
				if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
				}
            }
            else
            {
                this.transform.parent.parent.Find("Made/Type2/Canvas").gameObject.SetActive(true);
                this.transform.parent.parent.Find("Made/Type2/Canvas").GetComponent<Image>().sprite = canvas;
				if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
				{
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
				}
            }
			GameManager.instance.CheckIfCreationDone();
			// During the tutorial the next prompt is the flowers step, or FSCheckMissing if Type1
			// flowers are already placed.
			if (!GlobalVariables.FSTutorialPassed)
			{
				if(!this.transform.parent.parent.Find("Made/Type1/Flowers").gameObject.activeSelf){
					GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("flowers");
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
