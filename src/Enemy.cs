/*
 * Runs one pooled enemy from setup to death. The eObj setter copies an EnemyObject's stats through
 * SetInfo, picks scale and skin, and then starts either a delayed repeating Fire or, for type 10,
 * a child gun. Bullets reach the enemy through OnTriggerEnter2D and other damage arrives through
 * TakeDamage. Both lower hp, and the hp setter runs Destroy2 once hp reaches zero or less.
 * Destroy2 scores the kill, hands out a booster or bonus drop, and returns the enemy to
 * PoolManager; it calls NextWave when the pool reports the last one gone and the round count is
 * down to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private float _hp;
    public AudioSource AS_DIE;
    private float maxHp;
    /// <summary>
    /// Every assignment of zero or less counts a kill for the achievement and the level and calls
    /// Destroy2, even if hp was already zero. That is why OnTriggerEnter2D only lets bullets hit
    /// while hp is above zero. An hp of zero or less passed to SetInfo also runs this death path at
    /// once.
    /// </summary>
    public float hp
    {
        get { return _hp; }
        set
        {
            _hp = value;
            if (value <= 0)
            {
                AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_kill_aliens).completedValue++;
                GameplayControl.instance.totalEnemyKilledInOneLevel++;
                Destroy2();
            }
        }
    }

    //PUBLIC VARS
    public bool dropBonus;
    public int percentBonus;
    [HideInInspector]
    public bool checkTake = false;
    public int pointForDie;
    public bool boss;
    public bool enemy18;
    public float timeDelayAnim;
    public GameObject hpBoss;
    public float speedBullet;
    public float delayStartFire;
    public bool isFire;
    public bool isLoop;
    public float timeLoop;
    public bool enemyOld;
    public int typeEnemy;

    //PRIVATE VARS
    private float randomTimeShot = 0;
    private Transform mTransform;
    private Animator mAnimatior;
    private Vector3 hitPos = new Vector3(0f, -0.3f, 0f);
    public EnemyFly eFly;
    private static string ANIM_DAMAGE_TRIGGER = "Damage";
    private static int checkTypeDuration;
    private Transform hpTransform;
    public EnemyObject _eObj;

    public EnemyFlyAnimation eflyAni;
    private GameObject enemy10gun;
    public Spine.Unity.SkeletonAnimation ani;
    private Spine.Unity.SkeletonRenderer skeletonRenderer;

    public EnemyObject eObj
    {
        get
        {
            return _eObj;
        }

        set
        {
            // The object is stored before SetInfo runs, because SetInfo reads eObj.moveToChar and
            // eObj.delayStartFire.
            _eObj = value;
            SetInfo(value.hp, value.percentBonus, value.pointForDie, value.delayStartFire, value.speedBullet, value.isFire, value.isLoop, value.timeLoop, value.typeEnemy);

            // Maps the enemy type to a skin index through type - 1. Types 0 to 9 use skin
            // typeEnemy, so type 3 gives skin 3. Any type of 10 or more uses skin 1.
            var type = value.typeEnemy >= 10 ? 2 : value.typeEnemy + 1;
            // Type 10 is drawn at scale 1.1, type 2 at 0.6 and every other type at 0.7; z stays 1.
            if (value.typeEnemy == 10)
            {
                transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            }
            else if (value.typeEnemy == 2)
            {
                transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            eflyAni.skinID = type - 1;
        }
    }

    /// <summary>
    /// Enemies that move toward the player always fire, whatever isFire says.
    /// </summary>
    public void SetInfo(int hp, int percentDrop, int point, float delayFireStart
        , float speedBullet, bool isFire, bool isLoop, float timeLoop
        , int type)
    {
        this.hp = hp;
        dropBonus = true;
        percentBonus = percentDrop;
        pointForDie = point;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        this.delayStartFire = delayFireStart;
        this.typeEnemy = type;
        checkTake = false;
        // Jitter from a previous life of this pooled enemy is dropped.
        randomTimeShot = 0;
        // For chasing enemies, the first draw lies within half the start delay either side, and
        // the second draw narrows it to within that first draw. For example, with delayStartFire
        // 4, a first draw of 1.5 can give a final jitter such as -0.5.
        if (eObj.moveToChar == true)
        {
            this.isFire = true;
            randomTimeShot = Random.Range(-eObj.delayStartFire / 2, delayStartFire / 2);
        }
        if (randomTimeShot != 0)
        {
            randomTimeShot = Random.Range(-randomTimeShot, randomTimeShot);
        }
        // Keeps the jittered firing interval above 2 seconds. With timeLoop 1 and jitter -0.5 the
        // sum is 0.5, so timeLoop becomes 2.5 and FireLoop fires every 2 seconds. Without jitter,
        // timeLoop is left as given.
        if (timeLoop + randomTimeShot <= 2 && randomTimeShot != 0)
        {
            this.timeLoop = (2 - randomTimeShot);
        }
        // Type 10 gets a gun object parented to the enemy instead of this enemy's own fire loop;
        // OnDisable destroys that gun.
        if (type == 10)
        {
            enemy10gun = Instantiate(GameDefine.instance.enemy10GunPrefap, transform);
        }
        else
        {
            // StartCoroutine can't run on an inactive object, so an enemy configured while
            // inactive starts no fire here.
            if (gameObject.activeInHierarchy == true)
                StartCoroutine(StartFire(this.delayStartFire));
        }
    }

    /// <summary>
    /// Swaps the Spine skeleton data. The renderer's current asset and its atlases are cleared so
    /// that Initialize(true) builds the skeleton again from loaded data. Does nothing when the
    /// object has no SkeletonAnimation.
    /// </summary>
    public void ChangeDataAsset(Spine.Unity.SkeletonDataAsset skeleton)
    {
        if (this.ani == null) return;
        ani.skeletonDataAsset = skeleton;
        if (this.skeletonRenderer.skeletonDataAsset != null)
        {
            for (int i = 0; i < this.skeletonRenderer.skeletonDataAsset.atlasAssets.Length; i++)
            {
                this.skeletonRenderer.skeletonDataAsset.atlasAssets[i].Clear();
            }

            this.skeletonRenderer.skeletonDataAsset.Clear();
        }
        this.skeletonRenderer.Initialize(true);
    }
    private void Awake()
    {
        eflyAni = GetComponent<EnemyFlyAnimation>();
        eFly = GetComponent<EnemyFly>();
        ani = GetComponent<Spine.Unity.SkeletonAnimation>();
        skeletonRenderer = this.GetComponent<Spine.Unity.SkeletonRenderer>();
        if (this.ani != null)
        {
            // Each enemy gets its own animation speed between 0.4 and 0.6, so a wave doesn't
            // animate in step.
            ani.timeScale = Random.Range(0.4f, 0.6f);
        }
    }
    /// <summary>
    /// With isFire false the coroutine ends at once and the enemy never shoots; otherwise it waits
    /// the start delay and hands over to FireLoop.
    /// </summary>
    IEnumerator StartFire(float delay)
    {

        if (isFire)
        {
            yield return new WaitForSeconds(delay);

            FireLoop();
        }
    }
    void Fire()
    {
        // Bullet speed comes from eObj.speedBullet, not from the speedBullet field. When Spawn
        // returns null, that shot is skipped.
        EnemyBullet eb = PoolManager.Spawn<EnemyBullet>("EnemyBullet", transform.position, Quaternion.identity, null);
        if (eb != null)
        {
            eb.speed = eObj.speedBullet;
        }
    }
    void FireLoop()
    {
        // The interval is timeLoop plus the jitter from SetInfo, and the first shot goes off at
        // once. A sum at or below 0.0001 starts no repeat. The repeat runs until CancelInvoke in
        // OnDisable or Destroy2.
        float time = timeLoop + randomTimeShot;
        if (time > 0.0001f)
            InvokeRepeating("Fire", 0f, timeLoop + randomTimeShot);
    }

    public void Fly()
    {
        eFly.StartFly(eObj);
    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        // Touching the player kills the player outright; it doesn't hurt this enemy.
        if (c.CompareTag("Player"))
        {
            PlayerController.Instance.Death();
        }
        if (c.CompareTag("bull"))
        {
            // Bullets only hit during play, on a living enemy, and while below y 20.
            if (GameManager.gameState == GameState.PLAYING && hp > 0 && c.transform.position.y < 20)
            {
                DoCollideWithBullet(c);
            }
        }
    }
    private void DoCollideWithBullet(Collider2D c)
    {
        // An enemy that jumps when hit only starts a new jump if it isn't already moving along a
        // tween.
        if (eFly.hitTofly && !eFly.isMoving)
        {
            eFly.Jump();
        }
        _bullet = c.gameObject.GetComponent<BulletController>();
        // The spark sits 0.3 below the enemy's centre but at the bullet's x, so it marks where the
        // shot struck along the body.
        sparkPos = this.transform.position + hitPos;
        sparkPos.x = _bullet.RefTransform.position.x;
        // Rockets get an effect at the enemy's position that clears after 1 second; other bullets
        // get a spark that clears after 0.1 second.
        if (_bullet.isRocket)
        {


            RocketHitEnemy g = PoolManager.Spawn<RocketHitEnemy>("RocketHitEnemy", this.transform.position, Quaternion.Euler(0, 0, 0), null);
            if (g != null)
                g.Invoke("Clear", 1);
        }
        else
        {
            HitEnemyEffect h = PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", sparkPos, Quaternion.Euler(0, 0, 0), null);
            if (h != null)
                h.Invoke("Clear", 0.1f);
        }

        // This can reach zero and run the whole death path through the hp setter before the bullet
        // is removed on the next line.
        hp -= _bullet.dmg;

        _bullet.Destroy2(false);
    }
    private BulletController _bullet;
    private Vector3 sparkPos;
    /// <summary>
    /// No state check here, so the hp setter alone decides whether this damage kills.
    /// </summary>
    public void TakeDamage(float dmg)
    {

        hp -= dmg;
    }
    /// <summary>
    /// Spawns a bonus of the given type at the enemy's position, setting the type both on the field
    /// and through SetType.
    /// </summary>
    void Drop(int type)
    {
        BonusController b = PoolManager.Spawn<BonusController>("BonusController", transform.position, Quaternion.Euler(0, 0, 0), null);
        b.type = type;
        b.SetType(type);
    }
    /// <summary>
    /// Chooses at most one pickup for a normal kill. BOSS mode never drops. A -1 from GetRandomType
    /// clears dropBonus and stops here. A scripted drop from DropBonusTryShip comes next and skips
    /// the chance roll.
    /// </summary>
    void DropBonus()
    {
        if (GameManager.currentGameMode == GameMode.BOSS)
        {
            return;
        }
        int type = BonusController.GetRandomType(PlayerController.Instance.typeBull, PlayerController.Instance.levelBull, PlayerController.Instance.minDropBonusDuration);
        dropBonus = (type == -1) ? false : true;
        if (dropBonus == false)
        {
            return;
        }
        if (DropBonusTryShip() == true)
        {
            GameplayControl.instance.lastSpawnShipTime = Time.realtimeSinceStartup;
            return;
        }
        // Random.Range(0, 100) gives 0 to 99, so percentBonus is a chance in percent. With 30,
        // rolls 0 to 29 drop and 30 to 99 don't; 0 never drops and 100 always does.
        if (Random.Range(0, 100) >= percentBonus)
        {
            return;
        }
        // A chance of 50 or more ignores the type drawn above and gives either a super power or
        // type 9, with even odds.
        if (percentBonus >= 50)
        {
            int ran = Random.Range(0, 100);
            var bonus = PoolManager.Spawn<BonusController>("BonusController", transform.position,
                Quaternion.Euler(0, 0, 0), null);
            if (bonus != null)
            {
                if (ran < 50)
                {
                    bonus.SuperPower();
                }
                else
                {
                    bonus.SetType(9);
                }
            }
        }
        else
        {

            // Lower chances drop the drawn type and also stamp lastSpawnShipTime, as scripted
            // drops do.
            GameplayControl.instance.lastSpawnShipTime = Time.realtimeSinceStartup;
            var bonus = PoolManager.Spawn<BonusController>("BonusController", transform.position, Quaternion.identity, null);
            if (bonus != null)
            {
                bonus.SetType(type);
            }
        }

    }

    /// <summary>
    /// Makes scripted drops keyed on level and wave, and returns true when a drop was made. Level
    /// 34 wave 2 gives type 7. Wave 9 on levels 8, 12, 16, 20, 24 and 30 gives types 3 to 8 in that
    /// order. Level 31 wave 5 gives type 4. Once checkDrop is set, none of these fire while it
    /// stays set.
    /// </summary>
    private bool DropBonusTryShip()
    {
        if (GameManager.currentLevel == 34 && GameplayControl.instance.checkDrop == false && GameplayControl.instance.waveCount == 2)
        {
            Drop(7);
            GameplayControl.instance.checkDrop = true;
            return true;
        }
        else if (GameplayControl.instance.waveCount == 9 && GameplayControl.instance.checkDrop == false)
        {
            if (GameManager.currentLevel == 8)
            {
                Drop(3);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 12)
            {
                Drop(4);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 16)
            {
                Drop(5);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 20)
            {
                Drop(6);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 24)
            {
                Drop(7);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 30)
            {
                Drop(8);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
        }
        else if (GameplayControl.instance.waveCount == 5 && GameplayControl.instance.checkDrop == false)
        {
            if (GameManager.currentLevel == 31)
            {
                Drop(4);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Ending coroutines and invokes here stops a pending StartFire and the repeating Fire when the
    /// enemy is deactivated, and the type 10 gun is destroyed with it.
    /// </summary>
    private void OnDisable()
    {

        if (enemy10gun != null)
        {
            Destroy(enemy10gun);
        }
        StopAllCoroutines();

        CancelInvoke();
    }
    /// <summary>
    /// Death path, reached from the hp setter and, with no effect, from EnemyFly.EndMove. Points
    /// are added first, then only one of three drops happens: type 9 while a power is in use, type
    /// 10 while a super power is in use, or else the regular bonus roll. Each power flag is cleared
    /// by the first kill that sees it, and that kill also counts toward the booster quest and
    /// achievement.
    /// </summary>
    public void Destroy2(bool createEffect = true)
    {
        //check bonus

        GameplayControl.instance.score += new SafeInt(pointForDie);
        if (GameManager.isUsingPower)
        {
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
            AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_use_booster).completedValue++;
            Drop(9);
            GameManager.isUsingPower = false;
        }
        else if (GameManager.isUsingSuperPower)
        {
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
            AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_use_booster).completedValue++;
            Drop(10);
            GameManager.isUsingSuperPower = false;
        }
        else if (dropBonus)
        {
            DropBonus();
        }
        // Passing createEffect false skips the death sprite and its sound.
        if (createEffect)
        {
            EnemyClearEffect ece = PoolManager.Spawn<EnemyClearEffect>("EnemyClearEffect", this.transform.position, Quaternion.Euler(0, 0, 0), null);
            if (ece != null)
                ece.Invoke("Clear", 1);
        }
        // Movement and every Invoke on both components stop before the enemy goes back to the
        // pool.
        eFly.StopMove();
        eFly.CancelInvoke();
        CancelInvoke();

        var isLast = PoolManager.Clear<Enemy>(this);
        GameplayControl.instance.enemyInRoundCount--;
        if (GameManager.currentLevel == 48 && GameplayControl.instance.waveCount >= 4)
        {
            Debug.Log("isLast :  " + isLast + "\n EnemyInRoundCount : " + GameplayControl.instance.enemyInRoundCount);
        }
        // The next wave needs both isLast from PoolManager.Clear and a round count at or below
        // zero; a count still above zero holds the wave open.
        if (isLast == true)
        {
            if (GameplayControl.instance.enemyInRoundCount <= 0)
            {
                GameplayControl.instance.NextWave();
            }
        }
    }
}
