using UnityEngine;

/// <summary>
/// The hand that shows the player the next step of a level. Each hint is a trigger of the Animator
/// beside it.
/// </summary>
public class TutorialScript : MonoBehaviour
{
	public void PlayAnimation(string hint)
	{
		gameObject.SetActive(true);
		GetComponent<Animator>().SetTrigger(hint);
	}

	/// <summary>
	/// Plays the level's current hint: the first tool shown when cleaning, the shovel when
	/// gardening, the first missing part of the order in the flower shop.
	/// </summary>
	public void PlayAnimation(LevelType levelType)
	{
		switch (levelType)
		{
			case LevelType.CleaningGarden:
				Transform tools = GameObject.FindGameObjectWithTag("Tools").transform;
				for (int i = 0; i < tools.childCount; i++)
				{
					if (tools.GetChild(i).gameObject.activeSelf)
					{
						PlayAnimation(tools.GetChild(i).name);
						break;
					}
				}
				break;
			case LevelType.GardeningFlowers:
				PlayAnimation("showel");
				break;
			case LevelType.FlowerShop:
				gameObject.SetActive(true);
				FSCheckMissing();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Points at the first part of the tutorial order (Type1) that is not made yet. Both cards have
	/// the "card" hint.
	/// </summary>
	public void FSCheckMissing()
	{
		Transform order = transform.parent.Find("Order/Type1");
		Transform made = transform.parent.Find("Made/Type1");
		foreach (var part in new[] { "Basket", "Canvas", "Flowers", "Ribbon", "Card", "Card2" })
		{
			if (order.Find(part).gameObject.activeSelf && !made.Find(part).gameObject.activeSelf)
			{
				GetComponent<Animator>().SetTrigger(part.ToLower().TrimEnd('2'));
				return;
			}
		}
	}

	public void StopAnimation()
	{
		gameObject.SetActive(false);
	}
}
