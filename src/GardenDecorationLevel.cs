using System.Collections.Generic;

[System.Serializable]
public struct GardenDecorationLevel
{
	public bool decorated;
	/// <summary>
	/// The sprite shown on each change button, by the button's sibling index.
	/// </summary>
	public List<int> indexesOfSprites;
}
