/// <summary>
/// The game's phase. None, the default, holds until the start screen sets Prepair.
/// </summary>
public enum PlayMode {
	None,
	Prepair,
	Fight,
	Pause,
	Result,
	Ending,
	TalkInGame,
	Test
}
