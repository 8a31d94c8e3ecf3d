/// <summary>
/// Behaviour states of a bot, numbered from zero in the order listed.
/// </summary>
public enum BotState:int
{
	IDLE,
	RUN,
	ATACK,
	EAT
}
