/// <summary>
/// The four level kinds; Host maps each to its scene and array.
/// </summary>
public enum LevelType
{
	CleaningGarden,
	GardeningFlowers,
	GardenDecoration,
	FlowerShop
}
