/*
 * Static game mode shared across scene loads, plus mode and menu-state enums.
 */
using UnityEngine;
 
public class GameMode {
	public static Mode Mode;
	public static bool ShowAdmob;
}

public enum Mode
{
	Easy,
	Normal,
	Hard,
	Continue
}

public enum MenuState
{
	MENU1,
	MENU2,
	ANIMATION
}
