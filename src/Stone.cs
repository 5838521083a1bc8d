/*
 * Falling stone taken from a pool. Setting stoneObj applies its stats, scaled by campaign
 * difficulty, and launches it along its local down direction. Update stops it while the game is
 * not playing, restores the saved velocity afterwards, and removes it below local y -8. Bullets
 * lower its hp, the shield removes it, and touching it kills the player. At zero hp it spawns a
 * break effect and may drop a power item or bonus. Every removal lowers the round's stone count,
 * and the removal that empties the round starts the next wave.
 */
using UnityEngine;

public class Stone : MonoBehaviour
{
    public GameObject effect;

    private PlayerController mPlayerController;
    public float hp;
    public float speed;
    private Transform mTransform;
    private StoneObject _stoneObj;

    public GameObject bonus;
    public bool dropBonus;
    public int percentBonus;
    public bool chicken;
    public int pointForDie;
    private bool checkTake;

    Vector3 hitEffectPos = new Vector3(0, -0.4f, 0);

    public StoneObject stoneObj
    {
        get{return _stoneObj;}
        set
        {
            // delayTime is copied before SetInfo runs. SetInfo uses rig and mTransform, so Awake
            // must already have run.
            _stoneObj = value;
            delayTime = value.delayTime;
            SetInfo(value.type, value.hp, value.speed, value.isDrop, value.percentDrop, value.point);
        }
    }

    public Sprite[] sprites;
    public Collider2D[] bCol2D;
    public GameObject[] effectSub;
    private float delayTime;
    private Collider2D col;
    private Rigidbody2D rig;
    private AudioSource AS;
    private Vector2 tempRigVelocity;
    private BulletController _hitBull;

    void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        mPlayerController = PlayerController.Instance;
        mTransform = transform;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if (chicken)
        {
        }
    }

    public void UpHp(int hpUp)
    {
        hp += hpUp;
    }

    public void SetInfo(int type, float hp, float speed, bool isDrop, int percentDrop, int point)
    {
        // Each difficulty step above 1 adds 20% hp: hp 10 at difficulty 3 becomes 10 + 2 × 0.2 ×
        // 10 = 14.
        this.hp = hp + (GameManager.difficultLevelCampaign - 1) * 0.2f * hp;//do kho
        this.speed = speed;
        // Every stone starts eligible to drop; DropBonus may clear this until the next SetInfo
        // call.
        dropBonus = true;
        this.percentBonus = percentDrop;
        this.pointForDie = point;
        Init();
        // Speed gains 2 per difficulty level, so speed 3 at difficulty 2 gives 7. The velocity is
        // kept so that Update can restore it after a pause.
        rig.velocity = -mTransform.up * (this.speed + GameManager.difficultLevelCampaign * 2);
        tempRigVelocity = rig.velocity;
    }

    Transform tempTransform;
    void Update()
    {
        // Outside PLAYING the body is stopped every frame. Back in PLAYING, a zero velocity is
        // taken to mean paused, and the saved one is restored.
        if (GameManager.gameState != GameState.PLAYING)
        {
            if (rig.velocity != Vector2.zero)
            {
                rig.velocity = Vector2.zero;
            }
            return;
        }
        if (rig.velocity == Vector2.zero)
        {
            rig.velocity = tempRigVelocity;
        }
        // Past local y -8 the stone is removed with no effect and no drop, but it still counts
        // toward ending the wave.
        if( mTransform.localPosition.y > -8)
        {
            return;
        }
        Destroy();
    }

    /// <summary>
    /// Applies damage directly; at or below zero the stone breaks with the effect and a possible
    /// drop.
    /// </summary>
    public void TakeDamage(float dmg)
    {
        hp -= dmg;

        if (hp <= 0)
        {
            Destroy(true);
        }
    }

    // Check hit
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Shield"))
        {
            // Shield contact removes the stone with no effect and no drop.
            Destroy();
        }

        if (c.CompareTag("Player"))
        {
            if (GameManager.gameState == GameState.PLAYING)
            {
                PlayerController.Instance.Death();
            }
        }

        // A bullet hit spawns the hit effect just below the bullet, subtracts the bullet's dmg and
        // returns the bullet to the pool. Contact with any collider once hp is already at or below
        // zero also breaks the stone.
        if (c.CompareTag("bull") || hp <= 0)
        {
            _hitBull = c.gameObject.GetComponent<BulletController>();
            if (_hitBull != null)
            {
                PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", _hitBull.RefTransform.position + hitEffectPos, Quaternion.identity);
                hp -= _hitBull.dmg;
                PoolManager.Clear(_hitBull);
            }
            if (hp <= 0)
            {
                Destroy(true);
            }
        }
    }

    private void Drop(int type)
    {
        // Spawns a pooled bonus of the given type at the stone's position.
        BonusController obj = PoolManager.Spawn<BonusController>("BonusController", this.transform.position, Quaternion.identity);
        obj.type = type;
        obj.SetType(type);
    }

    /// <summary>
    /// Scripted drops for fixed levels and wave counts; for example, level 8 on wave 9 drops type
    /// 3. Each needs checkDrop to be false and then sets it, so only one fires until checkDrop is
    /// cleared. Returns true when it dropped.
    /// </summary>
    bool DropBonusTryShip()
    {
        // Level 34 drops type 7 on wave 2.
        if (GameManager.currentLevel == 34 && !GameplayControl.instance.checkDrop && GameplayControl.instance.waveCount == 2)
        {
            Drop(7);
            GameplayControl.instance.checkDrop = true;
            return true;
        }
        if (GameplayControl.instance.waveCount == 9 && !GameplayControl.instance.checkDrop)
        {
            if (GameManager.currentLevel == 8)   //boss ship 1 level 9
            {
                Drop(3);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 12)    //boss ship 2 level 13
            {
                Drop(4);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 16)    //boss ship 3 level 17
            {
                Drop(5);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 20)    //boss ship 4 level 21
            {
                Drop(6);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 24)    //boss ship 5 level 25
            {
                Drop(7);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
            else if (GameManager.currentLevel == 30)    //boss ship 6 level 31
            {
                Drop(8);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
        }
        else if (GameplayControl.instance.waveCount == 5 && !GameplayControl.instance.checkDrop)
        {
            // Level 31 drops type 4 on wave 5.
            if (GameManager.currentLevel == 31)
            {
                Drop(4);
                GameplayControl.instance.checkDrop = true;
                return true;
            }
        }
        return false;
    }
    void DropBonus()
    {
        // No drops in boss mode. When GetRandomType returns -1 there is also no drop, and
        // dropBonus is cleared.
        if(GameManager.currentGameMode == GameMode.BOSS)
        {
            return;
        }
        int typeBonus = BonusController.GetRandomType(PlayerController.Instance.typeBull, PlayerController.Instance.levelBull, PlayerController.Instance.minDropBonusDuration);
        dropBonus = typeBonus == -1 ? false : true;
        if (!dropBonus)
        {
            return;
        }
        // A scripted drop bypasses the percent roll.
        if (DropBonusTryShip())
        {
            GameplayControl.instance.lastSpawnShipTime = Time.realtimeSinceStartup;
        }
        else
        {
            // percentBonus is the drop chance: a value of 30 passes on rolls 0 to 29.
            if (Random.Range(0, 100) >= percentBonus)
            {
                return;
            }
            // At 50 or more, a passing drop is split evenly between SuperPower and type 9 instead
            // of the random type.
            if (percentBonus >= 50)
            {
                int roll = Random.Range(0, 100);
                
                BonusController obj = PoolManager.Spawn<BonusController>("BonusController", this.transform.position, Quaternion.identity);
                if (roll < 50)
                {
                    obj.SuperPower();
                }
                else
                {
                    obj.SetType(9);
                }
            }
            else
            {

                // A random-type drop, like a scripted one, updates lastSpawnShipTime.
                GameplayControl.instance.lastSpawnShipTime = Time.realtimeSinceStartup;
                BonusController obj = PoolManager.Spawn<BonusController>("BonusController", this.transform.position, Quaternion.identity);
			    obj.SetType(typeBonus);
            }
        }
    }

    /// <summary>
    /// With createEffect, it spawns the break effect scaled to the stone. An active power or super
    /// power turns the drop into type 9 or 10, counts toward the booster quest and clears its flag
    /// after this one stone; otherwise the normal bonus logic runs.
    /// </summary>
    void Destroy(bool createEffect = false)
    {
        if (createEffect)
        {
            {
                //create stone effect
                StoneClearEffect stoneClearEffect = PoolManager.Spawn<StoneClearEffect>("StoneClearEffect", transform.position, Quaternion.identity);
                float scale = transform.localScale.x;
                stoneClearEffect.transform.localScale = new Vector3(scale, scale, scale);

                if (GameManager.isUsingPower)
                {
                    Drop(9);
                    DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
                    GameManager.isUsingPower = false;
                }
                else if (GameManager.isUsingSuperPower)
                {
                    Drop(10);
                    DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
                    GameManager.isUsingSuperPower = false;
                }
                else if (dropBonus)//neu dang dung power thi k roi item nua cho de vay
                {
                    DropBonus();
                }


            }
        }
        // The count drops on every removal path, including leaving the screen and hitting the
        // shield.
        GameplayControl.instance.stoneInRoundCount--;
        rig.velocity = Vector2.zero;
        // NextWave runs only when the pool reports the clear and no stones remain in the round.
        bool cleared = PoolManager.Clear(this);
        if (cleared && GameplayControl.instance.stoneInRoundCount <= 0)
        {
            GameplayControl.instance.NextWave();
        }
    }
}
