/*
 * Level data holding flowers and vegetables with their grow times. Clone copies the arrays and
 * lists, so changes to the copy leave the stored level unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct GardeningFlowersLevel
{
	public int[] timesToGrowFlowers;
	public int[] timesToGrowVegetables;
	public List<Sprite>flowersToGrow;
	public List<Sprite>vegetablesToGrow;

	public GardeningFlowersLevel Clone()
	{
		return new GardeningFlowersLevel ()
		{
			timesToGrowFlowers = (int[])this.timesToGrowFlowers.Clone (),
			timesToGrowVegetables = (int[])this.timesToGrowVegetables.Clone (),
			flowersToGrow =  new List<Sprite>(this.flowersToGrow),
			vegetablesToGrow = new List<Sprite>(this.vegetablesToGrow)
		};   
	}
}
