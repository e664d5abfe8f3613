/*
 * Collects string constants that other code uses as keys, and each constant's value equals its own
 * identifier. Because they are const, their values are compiled into every caller, so a changed
 * value only takes effect once the code using it is rebuilt. Anything stored or looked up under
 * the old string is not reached through the new one.
 */
using UnityEngine;

public class KeyData
{
    public const string USER_NAME = "USER_NAME";
    public const string ACCOUNT_ID = "ACCOUNT_ID";
    public const string LIST_UNIT_FRIEND = "LIST_UNIT_FRIEND";
    public const string NUMBER_START_GAME_KEY = "NUMBER_START_GAME_KEY";
    public const string SALE_UPGRADE_GRAVE_KEY = "SALE_UPGRADE_GRAVE_KEY";
    public const string SALE_MAO9001_KEY = "SALE_MAO9001_KEY";

    /// <summary>
    /// Stage and scene each have a current key and a separate maximum key.
    /// </summary>
    public const string STAGE_CURRENT_KEY = "STAGE_CURRENT_KEY";
    public const string SCENE_CURRENT_KEY = "SCENE_CURRENT_KEY";
    public const string STAGE_MAX_KEY = "STAGE_MAX_KEY";
    public const string SCENE_MAX_KEY = "SCENE_MAX_KEY";

    /// <summary>
    /// There is one key per trap, so a new trap needs its own constant here.
    /// </summary>
    public const string LEVEL_TRAP_ROPE_KEY = "LEVEL_TRAP_ROPE_KEY";
    public const string LEVEL_TRAP_BAT_KEY = "LEVEL_TRAP_BAT_KEY";
    public const string LEVEL_TRAP_WALL_KEY = "LEVEL_TRAP_WALL_KEY";
    public const string LEVEL_TRAP_SAW_KEY = "LEVEL_TRAP_SAW_KEY";
    public const string LEVEL_TRAP_SHIELD_KEY = "LEVEL_TRAP_SHIELD_KEY";
    public const string LEVEL_TRAP_BEATEN_KEY = "LEVEL_TRAP_BEATEN_KEY";

    public const string UNIT_REPLACE_KEY = "UNIT_REPLACE_KEY";
    public const string UNIT_DIE_KEY = "UNIT_DIE_KEY";
    public const string TICKET_MONEY_KEY = "TICKET_MONEY_KEY";
    public const string STONE_MONEY_KEY = "STONE_MONEY_KEY";
    public const string COIN_MONEY_KEY = "COIN_MONEY_KEY";
    public const string ROOM_DATA_KEY = "ROOM_DATA_KEY";// save data room
    public const string NUMBER_TOMB_KEY = "NUMBER_TOMB_KEY";
    public const string GRAVE_DATA_KEY = "GRAVE_DATA_KEY";// save data grave
    public const string UNIT_SMALL_KILL = "UNIT_SMALL_KILL";


    /// <summary>
    /// Values must stay unique across the class, because two constants sharing one string would
    /// address the same entry.
    /// </summary>
    public const string ID_PET = "ID_PET";
    public const string MUTE_SE = "MUTE_SE";
    public const string MUTE_BGM = "MUTE_BGM";
    public const string NUMBER_WIN = "NUMBER_WIN";
    public const string NUMBER_LOSE = "NUMBER_LOSE";
    public const string NUMBER_INVALID = "NUMBER_INVALID";
    public const string NUMBER_RENT_UNIT = "NUMBER_RENT_UNIT";
    public const string NUMBER_WIN_ALL = "NUMBER_WIN_ALL";

    public const string TUTORIAL_CURRENT_PART = "TUTORIAL_CURRENT_PART";
    public const string SHARE_TWITTER = "SHARE_TWITTER";
    public const string MODE_RENT_UNIT = "MODE_RENT_UNIT";
    public const string NOTIFICATION = "NOTIFICATION";
    public const string STATUS_RENT_UNIT = "STATUS_RENT_UNIT";
    public const string COIN_BONUS = "COIN_BONUS";
    public const string LOSE_FIRST = "LOSE_FIRST";
}
