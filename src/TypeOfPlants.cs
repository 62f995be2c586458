/// <summary>
/// Plant kinds: Flowers is 0 and Vegetables follows as 1.
/// </summary>
public enum TypeOfPlants
{
	Flowers = 0,
	Vegetables
}
