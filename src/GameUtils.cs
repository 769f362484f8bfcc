/*
 * Holds shared enums for scenes, tween actions, publisher and banner position, plus GameUtils
 * constants for PlayerPrefs key names and currency and star values.
 */
using UnityEngine;
using System;

[System.Serializable]
public enum GameScene
{
	GDPR,
	MAINMENU,
	MAP,
	CUSTOMIZATION,
	LOADING
}

public enum iTweenActionType
{
	SCALE,
	ROTATE,
	BLINKEYE,
	ROTATE3602D,
	ROTATE360,
	ROTATE360FLIPY,
	SHAKE,
	PUNCH,
	BLINK
}

public enum Publisher
{   
    GALVIBEX = 1
}

public enum BannerPostion
{
    Top,
    Bottom,
}

public static class GameUtils
{
    public const string SALON_MODE_EXIT = "Exit";   
    /// <summary>
    /// These two keys match the literal keys SelectionView uses to store the last chosen color and
    /// rim texture indices.
    /// </summary>
    public const string LAST_UPDATED_COLOR = "_lastUpdatedColor";
    public const string LAST_UPDATED_RIM = "_lastUpdatedRim";
    public const string BG_MUSIC_VOLUME = "_bgMusicVolume";
    public const string SOUND_VOLUME = "_soundVolume";
    public const string STEERING_CONTROL = "_steeringControl";
    public const string ARROWS_CONTROL = "_arrowControl";
    public const string JOYSTICK_CONTROL = "_joystickControl";
    public const string TAG_CURRENCY = "CTXC_Curreny";
    /// <summary>
    /// A suffix, not a full key: SelectionView appends the same text to an item's baseName and
    /// stores 0 there on unlock.
    /// </summary>
    public const string TAG_IS_LOCKED = "_isLocked";
    public const string TAG_EARNED_STARS = "_earnedStars";
    public const int VIDEO_AD_REWARD = 300;
    public const int START_CURRENCY = 2000;
    public const int MAX_STARS_TO_EARN = 3;
}
