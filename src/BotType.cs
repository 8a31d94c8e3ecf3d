/// <summary>
/// Kinds of animal bot, numbered from zero in the order listed.
/// </summary>
public enum BotType:int
{
	BOAR,
	GOAT,
	SHEEP,
	LION,
	CAT,
	FISH
}
