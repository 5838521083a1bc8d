/*
 * Serializable enum naming audio clips, with implicit integer values counting from zero.
 */
using System;

[Serializable]
public enum AudioClipType
{
    /// <summary>
    /// BOMB1 is 0; inserting or reordering members shifts later values.
    /// </summary>
    BOMB1,
    CLICK,
    DAILY_GIFT,
    DAILY_TASK_START,
    DAILY_TASK_SUCCESS,
    DAILY_GIFT_START,
    DAN_3,
    DAN_4,
    DAN_6,
    DAN_8,
    DEFEAT_2,
    ENEMY_DIE,
    GRENADA_EXPLOSION,
    HOME_1,
    HOME_2,
    LASER_9,
    PLAY_1,
    PLAY_2,
    QUAY_THUONG,
    RED_GUN,
    COIN,
    STONE_EXPLOSION,
    VICTORY_1,
    VICTORY_2,
    YELLOW_GUN,
    EAT_POWER,
    EAT_SUPER_POWER,
    UPGRADE,
}
