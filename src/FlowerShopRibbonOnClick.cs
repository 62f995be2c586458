/*
 * Handles a click on a ribbon choice in the flower shop. If GameManager accepts the sprite, the
 * ribbon is shown on the basket being made for the active basket type, that basket is made
 * visible, and GameManager checks whether the creation is done. While the flower-shop tutorial is
 * not passed, the tutorial is also moved on. A rejected sprite only flashes the order's red cover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlowerShopRibbonOnClick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The sprite this choice stands for: it is checked against the order and then copied onto the
    /// made ribbon image.
    /// </summary>
    public Sprite ribbonSprite;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.CheckIfCorrectSpriteClicked(ribbonSprite))
        {
            // Any basket type other than Type1 takes the Type2 branch.
            if (GameManager.instance.activeBasketType == BasketType.Type1)
            {
                transform.parent.parent.Find("Made/Type1/Ribbon").gameObject.SetActive(true);
                transform.parent.parent.Find("Made/Type1/Ribbon").GetComponent<Image>().sprite = ribbonSprite;
                // The basket is switched on if hidden, so the ribbon never shows without its
                // basket.
                if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
                }
                if (!GlobalVariables.FSTutorialPassed)
                {
                    GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(GameManager.instance.levelType);
                }
                
            }
            else
            {
                transform.parent.parent.Find("Made/Type2/Ribbon").gameObject.SetActive(true);
                transform.parent.parent.Find("Made/Type2/Ribbon").GetComponent<Image>().sprite = ribbonSprite;
                if (!GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
                }
            }

            // Runs after the ribbon and basket are active, so the completion check sees them.
            GameManager.instance.CheckIfCreationDone();

            if (!GlobalVariables.FSTutorialPassed)
            {
                // With no card shown yet, the tutorial moves to its card step; otherwise it checks
                // what is still missing.
                if (!transform.parent.parent.Find("Made/Type1/Card").gameObject.activeSelf)
                {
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
            // On a wrong choice nothing is placed; only the flash plays.
            GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/RedCover").GetComponent<Animator>().SetTrigger("Flash");
        }
    }
}
