/*
 * Builds a new flower shop order: GameManager's order state is reset, one of two basket types is
 * picked, and the matching Order panel shows the parts the player must reproduce. Basket, canvas
 * and flowers are always part of an order; the level adds a ribbon, a card and a second card. It
 * also sets GameManager's active order and basket type, which the click handlers use to decide
 * which Made slots to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowerShopGenerateOrder : MonoBehaviour {

	/// <summary>
	/// Sprite pools per part; cards feeds both card slots, so an order can ask for the same card
	/// twice.
	/// </summary>
	public Sprite[] type1Baskets;
	public Sprite[] type2Baskets;
	public Sprite[] ribbons;
	public Sprite[] flowers;
	public Sprite[] canvases;
	public Sprite[] cards;

	public void GenerateOrder (int level) 
	{
        GameManager.instance.ResetOrder();
        // Drawn before the tutorial check; the tutorial branch ignores it.
        int type = Random.Range(0, 2);
		// The tutorial order is always Type1 with every part switched on, including both cards,
		// and keeps whatever sprites those Order images already hold; it then starts the tutorial
		// at the basket step.
		if (!GlobalVariables.FSTutorialPassed) {
			Transform currOrder = GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type1");
            GameManager.instance.activeOrderType = BasketType.Type1;
            GameManager.instance.activeBasketType = BasketType.Type1;
			currOrder.gameObject.SetActive(true);
			currOrder.FindChild("Basket").gameObject.SetActive(true);
			currOrder.FindChild("Canvas").gameObject.SetActive(true);
			currOrder.FindChild("Flowers").gameObject.SetActive(true);
            currOrder.FindChild("Ribbon").gameObject.SetActive(true);
			currOrder.FindChild("Card").gameObject.SetActive(true);
			currOrder.FindChild("Card2").gameObject.SetActive(true);
			if (!GlobalVariables.FSTutorialPassed){
				GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("basket");
			}
		} else if (type == 0) {
            // Both types are set so the click handlers fill the Type1 Made slots.
            GameManager.instance.activeOrderType = BasketType.Type1;
            GameManager.instance.activeBasketType = BasketType.Type1;
			Transform currOrder = GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type1");
            currOrder.gameObject.SetActive(true);
			currOrder.FindChild("Basket").gameObject.SetActive(true);
            // Random.Range with int bounds excludes the upper bound, so any index up to Length
            // minus one can be drawn.
            currOrder.FindChild("Basket").GetComponent<Image>().sprite = type1Baskets[Random.Range(0, type1Baskets.Length)];
            currOrder.FindChild("Canvas").gameObject.SetActive(true);
            currOrder.FindChild("Canvas").GetComponent<Image>().sprite = canvases[Random.Range(0, canvases.Length)];
            currOrder.FindChild("Flowers").gameObject.SetActive(true);
            currOrder.FindChild("Flowers").GetComponent<Image>().sprite = flowers[Random.Range(0, flowers.Length)];
            // Parts are added by level: level 1 asks for basket, canvas and flowers; level 3 adds
            // a ribbon and one card; level 4 or higher asks for all six parts.
            if (level >= 2)
            {
                currOrder.FindChild("Ribbon").gameObject.SetActive(true);
                currOrder.FindChild("Ribbon").GetComponent<Image>().sprite = ribbons[Random.Range(0, ribbons.Length)];
            }
            if (level >= 3)
            {
                currOrder.FindChild("Card").gameObject.SetActive(true);
                currOrder.FindChild("Card").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }
            if (level >= 4)
            {
                currOrder.FindChild("Card2").gameObject.SetActive(true);
                // Drawn independently of Card, so both cards may get the same sprite, a case
                // FlowerShopCardOnClick handles.
                currOrder.FindChild("Card2").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }
		}
		else
		{
            // Same as the Type1 branch, but with the Type2 panel and basket pool.
            GameManager.instance.activeOrderType = BasketType.Type2;
            GameManager.instance.activeBasketType = BasketType.Type2;
            Transform currOrder = GameObject.Find("Canvas").transform.FindChild("FlowerShop/AnimationHolder/Body/Order/Type2");
            currOrder.gameObject.SetActive(true);
            currOrder.FindChild("Basket").gameObject.SetActive(true);
            currOrder.FindChild("Basket").GetComponent<Image>().sprite = type2Baskets[Random.Range(0, type2Baskets.Length)];
            currOrder.FindChild("Canvas").gameObject.SetActive(true);
            currOrder.FindChild("Canvas").GetComponent<Image>().sprite = canvases[Random.Range(0, canvases.Length)];
            currOrder.FindChild("Flowers").gameObject.SetActive(true);
            currOrder.FindChild("Flowers").GetComponent<Image>().sprite = flowers[Random.Range(0, flowers.Length)];
            if (level >= 2)
            {
                currOrder.FindChild("Ribbon").gameObject.SetActive(true);
                currOrder.FindChild("Ribbon").GetComponent<Image>().sprite = ribbons[Random.Range(0, ribbons.Length)];
            }
            if (level >= 3)
            {
                currOrder.FindChild("Card").gameObject.SetActive(true);
                currOrder.FindChild("Card").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }
            if (level >= 4)
            {
                currOrder.FindChild("Card2").gameObject.SetActive(true);
                currOrder.FindChild("Card2").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }
		}
	}
}
