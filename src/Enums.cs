/// <summary>
/// Unity stores serialized enum fields as their integer value, so inserting or moving a member
/// changes what every saved field points to. Add new shot types at the end. LINEAR is 0 and
/// SPIRAL_ROTATE_BOUNCE is 21.
/// </summary>
[System.Serializable]
public enum BossShotType
{
    LINEAR,
    LINER_TARGET,
    CIRCLE_HOLE,
    CIRCLE_HOLE_TARGET,
    NWAY,
    SPIRAL,
    SPIRAL_NWAY,
    SPIRAL_MULTI,
    SPIRAL_NAWAY_MULTI,
    RANDOM,
    SIN,
    SIN_TARGET,
    SPIRAL_ROTATE,
    MULTI_CIRCLE,
    MULTI_CIRCLE_SIN,
    MULTI_CIRCLE_ROTATE,
    MOVE_TO_PLAYER,
    NWAY_SIN,
    RANDOM_360,
    CIRCLE_HOLE_HOMING,
    SPIRAL_MULTI_WAVE,
    SPIRAL_ROTATE_BOUNCE,
}

/// <summary>
/// Serialized by position like the other enums here. CARD_SHIELD_TIME is 0 and CARD_BOMB_DAMAGE is
/// 6, and an unset field reads as CARD_SHIELD_TIME.
/// </summary>
[System.Serializable]
public enum CardType
{
    CARD_SHIELD_TIME,
    CARD_SUPER_TIME,
    CARD_DAMAGE,
    CARD_POWER_UP,
    CARD_BULLET_SLOW,
    CARD_SLOW_DOWN,
    CARD_BOMB_DAMAGE
}

/// <summary>
/// CANT is 0, so a field that was never set reads as CANT, not CAN or CLAIMED.
/// </summary>
public enum ClaimStatus
{
    CANT,
    CAN,
    CLAIMED
}

/// <summary>
/// Values are set explicitly, so reordering these members keeps their numbers. All three are
/// negative, from -1 down to -3.
/// </summary>
public enum DialogInterface
{
    Positive = -1,
    Negative = -2,
    Neutral = -3

}
/// <summary>
/// CAMPAIGN is 0, so an unset GameMode field reads as CAMPAIGN.
/// </summary>
[System.Serializable]
public enum GameMode
{
    CAMPAIGN,
    ENDLESS,
    BOSS,
}

/// <summary>
/// PLAYING is 0 and the default. The blank line does not skip a value, so WIN_POPUP is 3 and
/// SELECT_LEVEL is 7.
/// </summary>
[System.Serializable]
public enum GameState
{
    PLAYING,
    PAUSING,
    WIN,

    WIN_POPUP,
    LOSE,
    SAVE_LIFE,
    LOSE_POPUP,
    SELECT_LEVEL,
}

/// <summary>
/// GW_PLAY is 0 and the default.
/// </summary>
[System.Serializable]
public enum GameWindow
{
    GW_PLAY,
    GW_SELECT_LEVEL,
    GW_MENU,
}

/// <summary>
/// Not marked Serializable, but values still follow declaration order. Campaign quests are 0 to 3,
/// boss 4 to 7, endless 8 to 10, other 11 to 13 and social 14 to 16. Inserting a quest inside a
/// group renumbers every later quest.
/// </summary>
public enum IDDailyQuest
{
    //Mode campaign
    CAMPAIN_GET_1000_GOLD,
    CAMPAIN_GET_VICTORY_2_TIME,
    CAMPAIN_PASS_30_WAVE,
    CAMPAIN_KILL_1000_ALIEN,

    //Mode miniboss
    BOSS_GET_1000_GOLD,
    BOSS_DEFEAT_3_BOSS_EASY,
    BOSS_DEFEAT_2_BOSS_MEDIUM,
    BOSS_DEFEAT_1_BOSS_HARD,

    //Mode endless
    ENDLESS_GET_1000_GOLD,
    ENDLESS_PLAY_2_TIME,
    ENDLESS_KILL_5_BOSSES,

    OTHER_USE_3_BOOSTERS,
    OTHER_UPGRADE_SPACESHIP_1_TIME,
    OTHER_ROLL_SPIN_2_TIMES,


    SOCIAL_GO_FANPAGE,
    SOCIAL_INVITE_FRIEND,
    SOCIAL_WATCH_VIDEO
}

/// <summary>
/// The blank line does not skip a value, so IT_START_SHIP is 5, right after IT_SHIELD at 4.
/// </summary>
[System.Serializable]
public enum ItemType
{
    IT_POWER,
    IT_SUPER_POWER,
    IT_HEART,
    IT_MISSILE,
    IT_SHIELD,

    IT_START_SHIP
}
/// <summary>
/// A default LV has level 0 and wave 0.
/// </summary>
[System.Serializable]
public struct LV
{
    public int level;
    public int wave;
}
/// <summary>
/// Both fields are strings, so a default LanguageItem holds null in both key and value.
/// </summary>
[System.Serializable]
public struct LanguageItem
{
    public string key;
    public string value;
}
/// <summary>
/// Unity saves serialized enum fields as integers, so add new keys after title_bossworld2 to keep
/// existing values valid. This enum and LocalizationKey share many names at different positions, so
/// convert between them by name, not by casting the integer. For example, msg_upgrade is 25 here
/// but 26 in LocalizationKey, because title_armed_to_the_teeth comes before it there.
/// </summary>
[System.Serializable]
public enum LanguageKey
{
    title_achievement,
    title_new_land,
    msg_pass_level,
    title_miniboss,
    msg_defeat_boss_easy,
    title_boss_slayer,
    msg_defeat_boss_medium,
    title_gian_buster,
    msg_defeat_boss_hard,
    title_ad_victoriam,
    msg_get_victory_campaign,
    title_cant_stop,
    msg_play_endless,
    title_duelist,
    msg_play_pvp,
    title_everyday,
    msg_maximum_wave_passed,
    title_wave_rider,
    msg_pass_wave_campaign,
    title_exterminator,
    msg_kill_aliens,
    title_annihilator,
    msg_kill_boss,
    title_addicted,
    msg_use_booster,
    msg_upgrade,
    title_lucky_today,
    msg_roll_lucky,
    btn_done,
    title_leaderboard,
    btn_global,
    btn_friend,
    title_level,
    title_star,
    title_endless,
    setting_sound,
    setting_music,
    setting_control,
    setting_position,
    setting_drag,
    setting_touch,
    setting_center,
    setting_bottom,
    setting_language,
    btn_claim,
    btn_spin,
    btn_free,
    btn_wait,
    msg_wait,
    msg_you_got,
    msg_out_of_turn,
    btn_starter_pack,
    btn_buy,
    btn_try_now,
    btn_limit_lv,
    title_power,
    title_max,
    msg_require_level,
    msg_combat_power,
    msg_earn_gold_campaign,
    msg_earn_gold_endless,
    msg_earn_gold_boss,
    msg_earn_gold_pvp,
    msg_get_gold_in_game,
    msg_watch_video,
    btn_watch,
    title_king_pack,
    msg_get_crystal,
    title_spaceship_pack,
    msg_unlocks_thunder_blade,
    title_supply_pack,
    msg_adds_b_hearts_shields,
    title_ultra_pack,
    msg_unlocks_phantom_assassin,
    title_lite_pack,
    msg_adds_b_hearts_gold,
    title_trial_pack,
    msg_add_trial,
    title_breaker_pack,
    msg_unlock_sound_breaker,
    title_double_gold,
    title_power_pack,
    msg_add_booster1,
    title_super_pack,
    msg_add_booster2,
    title_heart_pack,
    msg_add_hearts,
    title_bomb_pack,
    msg_adds_bombs,
    title_shield_pack,
    msg_adds_shields,
    btn_remove_ads,
    msg_remove_ads_forever,
    btn_double_gold,
    msg_double_gold,
    msg_get_crestals,
    btn_multiplayer,
    msg_each_type_pvp_double,
    msg_each_type_pvp_x4,
    btn_quick_play,
    btn_create_room,
    btn_join_room,
    msg_choose_bet_amount,
    msg_enter_room_code,
    msg_code_room_not_valid,
    btn_join,
    btn_friends,
    btn_invite_fr,
    btn_campaign,
    btn_endless,
    msg_choose_boosters_start,
    msg_highest_wave,
    msg_in_this_mode_earn_gold,
    btn_boss,
    btn_easy,
    btn_medium,
    btn_hard,
    msg_start_with_spaceship,
    title_text,
    msg_not_enough_gold,
    msg_not_enough_crystal,
    btn_yes,
    btn_no,
    msg_not_enough_star,
    msg_pass_hard_mode_first,
    msg_pass_x_lv_campaign_first,
    popup_do_you_like_game,
    popup_disconnected,
    popup_quit_game,
    msg_pass_campaign_lv_4_easy,
    msg_payment_fail,
    msg_room_not_available,
    msg_require_star,
    msg_coming_soon,
    msg_boss_not_discovered,
    msg_need_x_vip_point_for_vip,
    title_benefit,
    title_reward,
    msg_receive_gold_daily,
    msg_vip_feature,
    msg_get_spin,
    msg_increase_reward_limit_by_crystal,
    msg_free_choose_ship,
    msg_bonus_gold_boss_kille,
    msg_reduce_cost_spin,
    msg_get_more_chance_revive_crystal,
    msg_get_more_crystal_achievenment,
    msg_get_free_bomb,
    msg_get_free_shield,
    msg_get_free_super_booster,
    msg_double_daily_reward,
    msg_choose_ship_before,
    msg_double_rewards_daily_tasks,
    msg_time,
    msg_event_coin,
    msg_bonus,
    msg_total_gold,
    msg_gold,
    msg_boss_kill,
    msg_high_wave,
    popup_victory,
    popup_defeat,
    msg_wave,
    msg_award,
    title_super_time_bronze,
    msg_increase_super_time,
    popup_you_have_this,
    title_super_time_silver,
    title_super_time_gold,
    title_super_time_platium,
    msg_find_in_event,
    title_damage_bronze,
    title_damage_silve,
    title_damage_gold,
    title_damage_platium,
    msg_increase_spaceship_damage,
    title_power_up_bronze,
    title_power_up_silver,
    title_power_up_gold,
    title_power_up_platium,
    msg_start_with_spaceship_power,
    msg_require,
    title_slowdown_bronze,
    msg_slowdown_speed,
    title_slowdown_silve,
    title_slowdown_gold,
    title_slowdown_platium,
    title_bullet_slow_bronze,
    msg_slowdown_bullet_speed,
    title_bullet_slow_silve,
    title_bullet_slow_gold,
    title_bullet_slow_platium,
    btn_singleplayer,
    popup_buy,
    popup_with,
    title_limit,
    title_ok,
    title_daily_task,
    title_upgrade,
    title_accept,
    title_dailygift,
    title_firsttime,
    btn_invite_fb,
    btn_fanpage,
    btn_likeus,
    btn_giftcode,
    btn_moregame,
    title_loginfb,
    msg_get_free_heart,
    txt_youwin,
    txt_pvpfinish,
    txt_pvpcontent,
    btn_leaveroom,
    btn_refind,
    pvp_roomcode,
    pvp_give_friend_code,
    pvp_time_wait,
    pvp_wait_friend,
    pvp_wait_opponent,
    pvp_wait_opponents,
    pvp_title_cp,
    pvp_title_wl,
    pvp_title_point_2,
    pvp_title_point,
    pvp_title_bet,
    title_rank_bronze,
    title_rank_silver,
    title_rank_gold,
    title_rank_platinum,
    title_rank_diamond,
    title_pack,
    title_misc,
    title_crystal,
    title_gold_more,
    popup_require,
    popup_input_giftcode,
    msg_pause,
    btn_resume,
    btn_pvp_ranking,
    msg_check_internet,
    title_unlimit,
    msg_pass_medium,
    msg_bet_amount_crystal,
    msg_not_enough_x_crystal,
    msg_bet_amount_gold,
    msg_not_enough_x_gold,
    msg_no_video_show,
    msg_,
    btn_play,
    title_walkthrough,
    title_tournament,
    title_main_menu,
    title_quit_game,
    title_best_spaceship,
    msg_enter_your_friend_code,
    msg_insert_code,
    ev_exchange,
    ev_goodluck,
    ev_givegift,
    ev_update,
    ev_had_given_gift,
    title_setting,
    msg_drop,
    msg_find_this_in_event,
    title_sale,
    msg_you_will_gain_VP,
    msg_pass3_level,
    msg_you_want_continue,
    title_mode,
    title_score,
    title_sale_not_now,
    title_unable_to_find,
    title_an_opponent,
    title_restore_success,
    title_restore_failed,
    title_you_got_vip,
    title_failed_connect_room,
    title_pass_campaign_defeat_boss,
    title_congratulation,
    title_you_own_pirate,
    title_you_has_unlock_spaceship,
    btn_login,
    title_percent_dmg,
    title_find_this_event,
    title_equip,
    title_get,
    title_inuse,
    title_unlock,
    title_day,
    title_total_point,
    msg_code_does_not_exist,
    title_double,
    title_tournament_not_available,
    title_loading,
    title_player,
    title_rewards,
    title_ongoing,
    title_play_now,
    title_getup_top10,
    title_onrewarding,
    title_next_tournament,
    title_reach_vip_card,
    title_tournament_leaderboard,
    title_loading_tournament,
    title_create_database,
    title_round,
    title_sale_off,
    title_get_star_campaign,
    title_complete_level_stars,
    title_join_tournament,
    title_join_event,
    msg_you_need_spend_money,
    title_increase_shield_duration,
    title_milionaire_pack,
    title_super_ship,
    title_sheildTime_bronze,
    title_sheildTime_silver,
    title_sheildTime_gold,
    title_sheildTime_platium,
    card_msg_sheildTime,
    title_bombDamage_bronze,
    title_bombDamage_silver,
    title_bombDamage_gold,
    title_bombDamage_platium,
    card_msg_bombDamage,
    title_lucky_ship_bronze,
    title_lucky_ship_silver,
    title_lucky_ship_gold,
    title_lucky_ship_platium,
    card_msg_lucky_ship,
    msg_connecting_server,
    msg_you_need_more_vip_point,
    msg_receive_more_crestal_daily,
    msg_reach_vip_to_receive_this_card,
    msg_x10_pirate_king_terminaror,
    msg_250000_gold,
    msg_terminator_pirate_king_gold,
    msg_increase_frozen_tim,
    btn_sharegame,
    msg_go,
    msg_defeat_bosses_easy_level,
    msg_defeat_bosses_medium_level,
    msg_defeat_bosses_hard_level,
    msg_go_to_fan_page,
    msg_play_pvp_with_friend_by_code,
    msg_invite_friends_by_facebook,
    msg_get_stars_in_campaign,
    msg_level_campain_with_3star,
    msg_join_tournament,
    msg_join_event,
    msg_win_consecutive_pvp_match,
    msg_do_you_want_resurrect,
    msg_save_me,
    msg_recommend_for_this_level,
    msg_welcome_pvp_mode,
    msg_tip_welcome_pvp,
    msg_input_your_name,
    msg_your_name_must_enter_first,
    msg_name_have_at_least_4,
    title_quest,
    title_daily_quests,
    msg_quest_completed,
    title_star_gazing,
    title_road_victory,
    title_grand_champion,
    title_well_atteneded,
    title_unrivaled,
    title_video,
    msg_kill_boss_endless,
    msg_watch_promotional_video,
    title_find_skill_daily_gift,
    msg_make_first_inapp_vip1,
    txt_pvpcontent_48_first,
    title_make_first_inapp,
    msg_receive_free_spin_daily,
    txt_friend,
    txt_skin,
    title_defeat_boss_medium,
    txt_wrong_code,
    txt_skip,
    title_friend,
    txt_liveops,
    txt_liveopsBuy,
    txt_success,
    txt_rent,
    txt_rent_now,
    txt_rent_text,
    txt_rent_buy,
    txt_country,
    title_battlecruiser_pack,
    pvp_button_replay,
    pvp_buton_find_other,
    pvp_one_player_left_room,
    pvp_one_player_disconnect,
    txt_normal_chest,
    txt_epic_chest,
    txt_quantity,
    title_chest,
    txt_legendary_pack,
    txt_content_legendary,
    txt_free_normal_chest,
    txt_free_epic_chest,
    btn_open,
    title_level_with_value,
    txt_restore_purchase_failded,
    txt_restore_purchase_success,
    txt_armed_spaceship,
    txt_defeated,
    txt_damage,
    msg_recommend_cp,
    txt_disconnected,
    title_league_1,
    title_league_2,
    title_league_3,
    title_league_4,
    title_league_5,
    msg_wait_one_player_timeout,
    msg_join_room_failed,
    msg_wait_one_player_timeout_find,
    msg_last_game_state,
    msg_restart_game_update,
    msg_start_game_failed,
    msg_load_game_timeout,
    txt_best_sale,
    title_get_card_banner,
    txt_double_crystal,
    txt_piece_for_unlock,
    txt_goldsub,
    txt_crystalsub,
    txt_legendarysub,
    txt_onetime,
    txt_daily_reward,
    txt_total,
    txt_benefit_gold,
    txt_benefit_crystal,
    txt_benefit_legendary,
    title_old_device,
    title_current_device,
    button_save,
    title_save_data,
    button_restore,
    button_keep,
    title_thunder_blade,
    title_light_phantom,
    title_sound_breaker,
    title_phantom_assassin,
    title_pirate_king,
    title_terminator,
    title_legendary,
    msg_confirm_save_cloud,
    title_crazy_mode,
    title_about,
    msg_video_invalid,
    msg_not_enough_gold_1,
    msg_not_enough_crystal_1,
    title_win,
    title_lose,
    title_power_with_value,
    tilte_wave_with_value,
    txt_list_card,
    txt_all_spaceship,
    txt_crystal_pack,
    txt_upto_gold,
    txt_only_today,
    btn_bossworld,
    txt_useractive,
    txt_totaldamage,
    txt_turn,
    txt_playnow,
    txt_comingsoon,
    txt_damage2,
    txt_user,
    title_bossworld1,
    title_bossworld2,
}
/// <summary>
/// English is 0, so a language field that was never set reads as English. Append new languages
/// after Vietnamese.
/// </summary>
[System.Serializable]
public enum LanguageType
{
    English,
    French,
    German,
    Indonesian,
    Italian,
    Japanese,
    Korean,
    Portuguese,
    Russian,
    Spanish,
    Arabic,
    Malay,
    Turkish,
    Thai,
    Vietnamese,
}
/// <summary>
/// PASSED is 0, so an unset field reads as PASSED rather than LOCK.
/// </summary>
[System.Serializable]
public enum LevelPassType
{
    PASSED,
    CURRENT,
    LOCK
}
/// <summary>
/// Shares many names with LanguageKey but not always their positions, and each enum has names the
/// other lacks. Examples are title_power_pack in LanguageKey and title_armed_to_the_teeth here,
/// which have no counterpart. The first 25 members, from title_achievement to msg_use_booster, have
/// the same integers in both.
/// </summary>
[System.Serializable]
public enum LocalizationKey
{
    title_achievement,
    title_new_land,
    msg_pass_level,
    title_miniboss,
    msg_defeat_boss_easy,
    title_boss_slayer,
    msg_defeat_boss_medium,
    title_gian_buster,
    msg_defeat_boss_hard,
    title_ad_victoriam,
    msg_get_victory_campaign,
    title_cant_stop,
    msg_play_endless,
    title_duelist,
    msg_play_pvp,
    title_everyday,
    msg_maximum_wave_passed,
    title_wave_rider,
    msg_pass_wave_campaign,
    title_exterminator,
    msg_kill_aliens,
    title_annihilator,
    msg_kill_boss,
    title_addicted,
    msg_use_booster,
    title_armed_to_the_teeth,
    msg_upgrade,
    title_lucky_today,
    msg_roll_lucky,
    btn_done,
    title_leaderboard,
    btn_global,
    btn_friend,
    title_level,
    title_star,
    title_endless,
    setting_sound,
    setting_music,
    setting_control,
    setting_position,
    setting_drag,
    setting_touch,
    setting_center,
    setting_bottom,
    setting_language,
    btn_claim,
    btn_spin,
    btn_free,
    btn_wait,
    msg_wait,
    msg_you_got,
    msg_out_of_turn,
    btn_starter_pack,
    btn_buy,
    btn_try_now,
    btn_limit_lv,
    title_power,
    title_max,
    msg_require_level,
    msg_combat_power,
    msg_earn_gold_campaign,
    msg_earn_gold_endless,
    msg_earn_gold_boss,
    msg_earn_gold_pvp,
    msg_get_gold_in_game,
    msg_watch_video,
    btn_watch,
    title_king_pack,
    msg_get_crystal,
    title_spaceship_pack,
    msg_unlocks_thunder_blade,
    title_supply_pack,
    msg_adds_b_hearts_shields,
    title_ultra_pack,
    msg_unlocks_phantom_assassin,
    title_lite_pack,
    msg_adds_b_hearts_gold,
    title_trial_pack,
    msg_add_trial,
    title_breaker_pack,
    msg_unlock_sound_breaker,
    title_double_gold,
    msg_add_booster1,
    title_super_pack,
    msg_add_booster2,
    title_heart_pack,
    msg_add_hearts,
    title_bomb_pack,
    msg_adds_bombs,
    title_shield_pack,
    msg_adds_shields,
    btn_remove_ads,
    msg_remove_ads_forever,
    btn_double_gold,
    msg_double_gold,
    msg_get_crestals,
    btn_multiplayer,
    msg_each_type_pvp_double,
    msg_each_type_pvp_x4,
    btn_quick_play,
    btn_create_room,
    btn_join_room,
    msg_choose_bet_amount,
    msg_enter_room_code,
    msg_code_room_not_valid,
    btn_join,
    title_text,
    btn_friends,
    btn_invite_fr,
    btn_campaign,
    btn_endless,
    msg_choose_boosters_start,
    msg_highest_wave,
    msg_in_this_mode_earn_gold,
    btn_boss,
    btn_easy,
    btn_medium,
    btn_hard,
    msg_start_with_spaceship,
    msg_not_enough_gold,
    msg_not_enough_crystal,
    btn_yes,
    btn_no,
    msg_not_enough_star,
    msg_pass_hard_mode_first,
    msg_pass_x_lv_campaign_first,
    popup_do_you_like_game,
    popup_disconnected,
    popup_quit_game,
    popup_buy_with,
    msg_pass_campaign_lv_4_easy,
    msg_payment_fail,
    msg_room_not_available,
    msg_require_star,
    msg_coming_soon,
    msg_boss_not_discovered,
    msg_you_need_more_vip_point,
    msg_gain_vp_every_spent,
    title_benefit,
    title_reward,
    msg_receive_gold_daily,
    msg_vip_feature,
    msg_get_spin,
    msg_increase_reward_limit_by_crystal,
    msg_free_choose_ship,
    msg_revice_more_crystal_daily,
    msg_bonus_gold_boss_kille,
    msg_reduce_cost_spin,
    msg_get_more_chance_revive_crystal,
    msg_get_more_crystal_achievenment,
    msg_get_free_bomb,
    msg_get_free_shield,
    msg_get_free_super_booster,
    msg_double_daily_reward,
    msg_choose_ship_before,
    msg_double_rewards_daily_tasks,
    msg_time,
    msg_event_coin,
    msg_bonus,
    msg_total_gold,
    msg_gold,
    msg_boss_kill,
    msg_high_wave,
    popup_victory,
    popup_defeat,
    msg_wave,
    msg_award,
    title_super_time_bronze,
    msg_increase_super_time,
    popup_you_have_this,
    title_super_time_silver,
    title_super_time_gold,
    title_super_time_platium,
    msg_find_in_event,
    title_damage_bronze,
    title_damage_silve,
    title_damage_gold,
    title_damage_platium,
    msg_increase_spaceship_damage,
    title_power_up_bronze,
    title_power_up_silver,
    title_power_up_gold,
    title_power_up_platium,
    msg_start_with_spaceship_power,
    msg_require,
    title_slowdown_bronze,
    msg_slowdown_speed,
    title_slowdown_silve,
    title_slowdown_gold,
    title_slowdown_platium,
    title_bullet_slow_bronze,
    msg_slowdown_bullet_speed,
    title_bullet_slow_silve,
    title_bullet_slow_gold,
    title_bullet_slow_platium,
    pvp_title_point,
    title_you_has_unlock_spaceship,

    title_sheildTime_bronze,
    title_sheildTime_silver,
    title_sheildTime_gold,
    title_sheildTime_platium,
    card_msg_sheildTime,
    title_bombDamage_bronze,
    title_bombDamage_silver,
    title_bombDamage_gold,
    title_bombDamage_platium,
    card_msg_bombDamage,
    title_lucky_ship_bronze,
    title_lucky_ship_silver,
    title_lucky_ship_gold,
    title_lucky_ship_platium,
    /// <summary>
    /// The order here is the reverse of LanguageKey, where card_msg_lucky_ship comes before
    /// msg_connecting_server.
    /// </summary>
    msg_connecting_server,
    card_msg_lucky_ship,
    msg_go,
    msg_your_name_must_enter_first,
    msg_name_have_at_least_4,
    msg_quest_completed,
}

/// <summary>
/// Members run from Sec at 0 up to Year at 6, with SpecificDate last at 7. Sec is the default.
/// </summary>
public enum NotificationDelayType
{
    Sec,
    Minute,
    Hour,
    Day,
    Week,
    Month,
    Year,
    SpecificDate
}
/// <summary>
/// Once is 0 and the default.
/// </summary>
public enum NotificationType
{
    Once,
    Repeat
}
/// <summary>
/// The trailing comments give each member's integer, so keep them in step if members move. Ship0 to
/// Ship10 are consecutive from 2 to 12, so ship n is (PackItemType)(n + 2) for n from 0 to 10. For
/// example, Ship3 is 5, and values outside 2 to 12 are not ships.
/// </summary>
[System.Serializable]
public enum PackItemType
{
    Coin,//0
    Crystal,//1
    Ship0,//2
    Ship1,//3
    Ship2,//4
    Ship3,//5
    Ship4,//6
    Ship5,//7
    Ship6,//8
    Ship7,//9
    Ship8,//10
    Ship9,//11
    Ship10,//12
    ItemHeart,//13
    ItemPower,//14
    ItemSuperPower,//15
    ItemShield,//16
    ItemMissile,//17
    ChestNormal,//18
    ChestEpic//19

}
/// <summary>
/// POPUP_LEVEL is 0 and the default. Saved by position, so add new popups after
/// POPUP_CHOOSE_LANGUAGE.
/// </summary>
[System.Serializable]
public enum PopupName
{
    POPUP_LEVEL,
    POPUP_SAVE_LIFE,
    POPUP_WIN,
    POPUP_LOSE,
    POPUP_PAUSE,
    POPUP_BUY_ITEM,
    POPUP_UPGRADE_SHIP,
    POPUP_SELECT_START_SHIP,
    POPUP_QUEST,
    POPUP_REWARDED,
    POPUP_SETTING,
    POPUP_SHOP,
    POPUP_DAILY_REWARD,
    POPUP_SPIN_CHEST,
    POPUP_OTHER,
    POPUP_RATE,
    POPUP_MAIL_US,
    POPUP_NOTIFY,
    POPUP_CHOOSE_LANGUAGE,
}
