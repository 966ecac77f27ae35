/// <summary>
/// Kinds of dialog the game can open, from quit prompts to shop.
/// </summary>
public enum DialogType
{
	PromoteQuit,
	PromotePopup,
	QuitGame,
	Pause,
	Settings,
	YesNo,
	Ok,
	Shop,
	InviteFriends,
}
