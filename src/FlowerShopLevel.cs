[System.Serializable]
public struct FlowerShopLevel
{
	// Time for the level's orders, in seconds
	public int time;
}
