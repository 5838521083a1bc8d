/*
 * Tracks a boss's health, the damage it takes from player bullets, its bonus drops and the
 * sequence that runs when it dies. The hp property is the hub: every assignment refreshes the
 * matching health bar. A value at or below zero runs the death sequence, which decrements
 * totalMiniBoss on GameplayControl's mainBoss. Once that count reaches zero, it either advances an
 * endless run to its next wave or ends the level with a win. Start copies maxHpConst into maxHp
 * and places the bars. OnTriggerEnter2D handles bullet hits, rolls for a drop and subtracts
 * damage, while Update counts down the drop cooldown.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class BossController : MonoBehaviour
{
    /// <summary>
    /// Recorded in the defeat achievements as the highest boss beaten at each difficulty.
    /// </summary>
    public int bossId;
    public int maxHpConst;
    public int maxHp;
    /// <summary>
    /// This is the backing field. Writes should go through hp so the bar update and death check
    /// run.
    /// </summary>
    float _hp;
    public float hp
    {
        get
        {
            return _hp;
        }
        set
        {
            _hp = value;
            // Main bosses and mini boss 1 use the first bar, and other mini bosses use the second.
            // The float division gives the fill, so 250 of 1000 shows a quarter bar.
            if(!isMiniBoss)GameDefine.instance.bossHpBarValue.fillAmount = value / maxHp;
            else
            {
                if(miniBossId == 1)GameDefine.instance.bossHpBarValue.fillAmount = value / maxHp;
                else GameDefine.instance.bossHpBarValue2.fillAmount = value / maxHp;
            } 
            // Death runs inside the setter, so any assignment that brings hp to zero or below
            // triggers it, including Start's first assignment when maxHpConst is 0 or less.
            if (value <= 0)
            {
                GameObject bossDieEfx = Instantiate(GameDefine.instance.bossDieEffectPrefap, transform.position, Quaternion.Euler(0, 0, 0));
                GameplayControl.instance.loopBackgroundControl.transform.DOShakePosition(2f, 0.5f, 6, 90f, false, true);
                if(!isMiniBoss)GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                else
                {
                    if(miniBossId == 1)GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                    else GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
                }
                SoundManager.instance.PlaySoundOnly(AudioClipType.BOMB1);
                // Destroy is deferred to the end of the frame, so the code below still runs.
                Destroy(this.gameObject);
                // The count lives on the main boss, and the stage-ending logic waits until every
                // counted boss has died.
                GameplayControl.instance.mainBoss.totalMiniBoss--;
                if (GameplayControl.instance.mainBoss.totalMiniBoss <= 0)
                {
                    if (GameManager.currentGameMode == GameMode.ENDLESS)
                    {
                        DailyQuestControl.IncreaseQuestValue(IDDailyQuest.ENDLESS_KILL_5_BOSSES, 1);
                        // NextWave is called by name after a one second delay.
                        GameplayControl.instance.Invoke("NextWave", 1);
                        GameplayControl.instance.endlessBossKilledCount++;
                    }
                    else
                    {
                        // Stops tweens tagged slowmotion and resets timeScale so the win sequence
                        // runs at normal speed, then pools every boss bullet.
                        DOTween.Kill("slowmotion");
                        Time.timeScale = 1f;
                        PoolManager.ClearAll<BossBullet>();
                        GameManager.gameState = GameState.WIN;
                        
                        AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_kill_boss).completedValue += 1;
                        
                        // Save data thành tích đánh bại boss
                        if (GameManager.currentGameMode == GameMode.BOSS)
                        {
                            
                            // Integer division groups levels in fours: 0-3 give 0, 4-7 give 1,
                            // 8-11 give 2 and 12-15 give 3. The quest counts only for group 3 on
                            // easy, group 2 on medium and group 1 on hard.
                            int typeBoss = GameManager.currentLevel / 4;
                            switch (GameManager.difficultLevelCampaign)
                            {
                                case 1: // Dễ
                                    if (typeBoss== 3)DailyQuestControl.IncreaseQuestValue(IDDailyQuest.BOSS_DEFEAT_3_BOSS_EASY, 1);
                                    // Keeps the highest bossId defeated at this difficulty, so a
                                    // lower id never overwrites it.
                                    if (bossId >AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_defeat_boss_easy).completedValue)
                                    {
                                        AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_defeat_boss_easy).completedValue = bossId;
                                    }

                                    break;
                                case 2: // Trung bình
                                    if (typeBoss== 2)DailyQuestControl.IncreaseQuestValue(IDDailyQuest.BOSS_DEFEAT_2_BOSS_MEDIUM, 1);
                                    if (bossId >AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_defeat_boss_medium).completedValue)
                                    {
                                        AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_defeat_boss_medium).completedValue = bossId;
                                    }

                                    break;
                                case 3: // Khó
                                    if (typeBoss== 1)DailyQuestControl.IncreaseQuestValue(IDDailyQuest.BOSS_DEFEAT_1_BOSS_HARD, 1);
                                    if (bossId >AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_defeat_boss_hard).completedValue)
                                    {
                                        AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_defeat_boss_hard).completedValue = bossId;
                                    }

                                    break;
                                default:
                                    break;
                                
                            }
                        }
                        
                        // SetUpdate(true) makes the tween ignore timeScale. After a one second
                        // delay the player rises to y = 10 over two seconds, then a popup opens.
                        PlayerController.Instance.transform.DOMove(new Vector3(PlayerController.Instance.transform.position.x, 10f, 0f), 2f).SetDelay(1f).SetUpdate(true).OnComplete(()=> 
                        {
                            //Hiển thị rate trước khi mở popup win
                            if (GameManager.currentGameMode == GameMode.CAMPAIGN && GameManager.currentLevel <= 10 && GameManager.dataSave.rateStar < 5)
                            {
                                // The rate popup can appear only on campaign levels 4, 7 and 10,
                                // when stored rateStar is below 5 and the player has not rated. It
                                // then returns early, skipping the win popup and the WIN_POPUP
                                // state.
                                if (GameManager.currentLevel == 4 || ((GameManager.currentLevel - 4) % 3 == 0 && GameManager.currentLevel > 3))
                                {
                                    if (!GameManager.rated)
                                    {
                                        PopupManager.instance.ShowPopup(PopupName.POPUP_RATE, 0.7f);
                                        GameManager.isLevelShowRatePopup = true;
                                        return;
                                    }
                                }
                            }
                            GameManager.gameState = GameState.WIN_POPUP;

                            GameplayPopupControl.instance.ShowPopup();    
                        });
                        
                        
                    }
                }
            }
        }
    }

    public bool isMiniBoss;
    public int miniBossId;
    /// <summary>
    /// Read only from the main boss instance, where it counts the bosses that must die before the
    /// stage ends.
    /// </summary>
    public int totalMiniBoss;
    Vector3 hpBarPos = new Vector3(0,4,0);
    void Start()
    {
        maxHp = maxHpConst;
        // Goes through the setter so the bar starts full and the death check runs once.
        hp = maxHp;
        GameDefine.instance.bossHpBar.transform.position = GameDefine.instance.bossStartPoint.position + new Vector3(0, 4, 0);
        GameDefine.instance.bossHpBar2.transform.position = GameDefine.instance.bossStartPoint.position + new Vector3(0, 4, 0);
        GameDefine.instance.bossHpBar.gameObject.SetActive(true);
        hpBarPos = new Vector3(0,4,0);
        // Mini bosses show both bars side by side at x = -176 and 176. Otherwise only the first
        // bar is shown, above the start point.
        if (isMiniBoss)
        {
            GameDefine.instance.bossHpBar2.gameObject.SetActive(true);
            hpBarPos = new Vector3(0,2,0);
            GameDefine.instance.bossHpBar.rectTransform.anchoredPosition = new Vector2(-176, 530);
            GameDefine.instance.bossHpBar2.rectTransform.anchoredPosition = new Vector2(176, 530);
        }
    }
    private void Update() {
        // Counts down in game time. DropBonus refuses any drop while this value is positive.
        if(dropBonusDuration > 0){
            dropBonusDuration -= Time.deltaTime;
           
        }

    }
    float dropBonusDuration = 0;
    void DropBonus()
    {
        // Each hit has an 8 in 1000 (0.8%) chance to drop something.
        bool isDrop = Random.Range(0, 1000) < 8 ? true : false;
        if (dropBonusDuration > 0)
        {
            isDrop = false;
        }
        if (isDrop)
        {
            // A successful drop blocks further drops for 5 seconds.
            dropBonusDuration = 5;
            List<int> listOfWeaponsUsepower = BonusController.GetUnlockedShips();
            int typeCur = PlayerController.Instance.typeBull;
            // The list is read as one flag per weapon type, where nonzero means unlocked. Zeroing
            // the current type keeps the equipped weapon out of the candidates.
            listOfWeaponsUsepower[typeCur] = 0;

            
            
            List<int> candidates = new List<int>();
            for (int i = 0; i < listOfWeaponsUsepower.Count; i++)
                if (listOfWeaponsUsepower[i] != 0)
                    candidates.Add(i);


            if (PlayerController.Instance.levelBull < PlayerController.Instance.maxPower)
            {
                // Below max power, half of the drops are another unlocked weapon and the rest are
                // 9 (80%) or 10 (20%). At max power, only weapons drop. With no other weapon
                // unlocked, only 9 or 10 can drop, and nothing at max power.
                if (candidates.Count > 0 && Random.Range(0, 100) < 50)
                    Drop(candidates[Random.Range(0, candidates.Count)]);
                else
                {
                    //Randomly drop unusual weapons
                    if (Random.Range(0, 100) < 80)
                        Drop(9);
                    else
                        Drop(10);
                }
            }
            else if (candidates.Count > 0)
                Drop(candidates[Random.Range(0, candidates.Count)]);
        }
    }
    void Drop(int type)
    {
        // The pickup spawns from the pool at the boss position, and its type is set both on the
        // field and through SetType.
        BonusController bonus = PoolManager.Spawn<BonusController>("BonusController", transform.position, Quaternion.Euler(0f, 0f, 0f));
        bonus.type = type;
        bonus.SetType(type);
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // Only colliders tagged bull deal damage or roll for drops.
        if (col.CompareTag("bull"))
        {
            DropBonus();
            Vector3 rand = new Vector3(0, UnityEngine.Random.Range(0.3f, 0.7f), 0);
            BulletController bullet = col.gameObject.GetComponent<BulletController>();
            HitBossEffect eff = PoolManager.Spawn<HitBossEffect>("HitBossEffect", bullet.transform.position, Quaternion.Euler(0, 0, 0));
            if(eff != null){
                // The hit effect gets a random z rotation whenever the pool returns one.
                eff.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            }
            // Damage applies only while hp is positive, so hits landing after death do not rerun
            // the death sequence.
            if(hp >0){
                hp -= bullet.dmg;
            }
            // The bullet returns to the pool on every hit, even when no damage was applied.
            PoolManager.Clear(bullet);
        }
    }
}
