/// <summary>
/// Two basket kinds; each flower shop basket button carries one.
/// </summary>
public enum BasketType
{
	Type1,
	Type2
}
