/// <summary>
/// Twelve tool kinds, valued 0 to 11 in declaration order.
/// </summary>
public enum ToolType
{
	Showel,
	Rake,
	Broom,
	Clippers,
	CleaningLiquid,
	Sponge,
	Duster,
	Hand,
	Seeds,
	Water,
	Fertilizer,
	ReapingHook
}
