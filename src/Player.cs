/*
 * Drives the player ship's skin swaps, bullet-level clamping, timed shields, super power and
 * per-frame laser visuals, and reacts to boss contact and booster buttons. Awake caches components
 * and the static Instance, so it has to run before other code calls these methods. One shield is
 * tracked at a time through currentShieldType and deactiveShieldCrt: ActiveShield switches it on,
 * a countdown coroutine hides it and updates the percentage text, and DeactiveShield hides it
 * early. Update counts down superPowerTime and, depending on playerCtrl.typeBull, casts a ray to
 * aim the type 4 laser or to spawn boss-hit effects for type 8.
 */
using System;
using System.Collections;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Handles player ship animation, power-ups, and shield mechanics in a space shooter game.
/// </summary>
public class Player : MonoBehaviour
{
    // Public fields for Unity Inspector configuration
    public SkeletonAnimation shipAnimation; // Spine animation for the ship
    public LineRenderer lazer4; // Laser beam for level 4 power
    public GameObject lazer4HitEffect; // Effect for laser level 4 impact
    public GameObject lazer8Hitffect; // Effect for laser level 8 impact
    public ParticleSystem laze4Electric; // Electric effect for level 4 laser
    public GameObject lazer8; // Level 8 laser object
    public BulletController bullLazer8; // Bullet controller for level 8 laser
    public PlayerController playerCtrl; // Main player controller
    public static Player Instance;
    public int indexSkin; // Current skin index
    public GameObject useItemGroup; // Group for use item UI
    public GameObject btUseItemShield; // UI button for shield item
    public GameObject btUseItemMissile; // UI button for missile item
    public ParticleSystem changeShipEffect; // Effect for ship change
    public GameObject shipWings; // Wing objects for super power
    public bool checkActive;
    public GameObject shieldShip8; // Shield specific to ship type 8
    public GameObject shieldItem; // Shield from item
    public GameObject shieldRebirth; // Shield for rebirth mechanic
    public TextMesh tShieldPercent; // Text displaying shield percentage
    public float superPowerTime;
    // Enum for shield types
    public enum ShieldType
    {
        NOONE,
        SHIP8,
        ITEM,
        REBIRTH
    }

    // Private fields
    private Transform mTransform;
    private SpriteRenderer shipRender;
    private SkeletonRenderer skeletonRenderer;
    private int currentBullLevel = 1;
    private bool safeLife; // Flag for temporary protection
    private ShieldType currentShieldType = ShieldType.NOONE;
    private IEnumerator deactiveShieldCrt; // Coroutine for shield deactivation
    private float laze4Offset; // Offset for laser texture animation

    private void Awake()
    {
        // Reads lazer8 from the Inspector before anything else is cached, so that field has to be
        // assigned before Awake runs.
        bullLazer8 = lazer8.GetComponent<BulletController>();
        // Static access point; if several Player objects wake, the last one to run Awake is the
        // one kept.
        Instance = this;
        mTransform = transform;
        playerCtrl = GetComponent<PlayerController>();
        shipRender = GetComponent<SpriteRenderer>();
        skeletonRenderer = shipAnimation.gameObject.GetComponent<SkeletonRenderer>();
    }

    // Method to change spine data asset (ship skin)
    public void ChangeDataAsset(SkeletonDataAsset skeleton)
    {
        shipAnimation.skeletonDataAsset = skeleton;
        if (skeletonRenderer.skeletonDataAsset != null)
        {
            for (int i = 0; i < skeletonRenderer.skeletonDataAsset.atlasAssets.Length; i++)
            {
                // Clears cached atlas data and then skeleton data so that Initialize(true)
                // rebuilds the skeleton from scratch; when no data asset is set, clearing is
                // skipped.
                skeletonRenderer.skeletonDataAsset.atlasAssets[i].Clear();
            }
            skeletonRenderer.skeletonDataAsset.Clear();
        }
        skeletonRenderer.Initialize(true);
    }

    void Start()
    {
    }

    // Increases laser power level
    public void LevelBullUp(int lv)
    {
        // Adds lv and caps the result at maxPower, for example levelBull 5, lv 3 and maxPower 7
        // gives 8, which is stored as 7; there is no lower bound.
        int targetLevel = playerCtrl.levelBull + lv;
        if (targetLevel > playerCtrl.maxPower)
        {
            playerCtrl.levelBull = playerCtrl.maxPower;
        }
        else
        {
            playerCtrl.levelBull = targetLevel;
        }
    }

    // Changes player ship type and skin
    public void ChangePlayer(int type)
    {
        changeShipEffect.Play();
        playerCtrl.typeBull = type;
        // type indexes the ship list and indexSkin indexes that ship's skins, so both have to be
        // in range; a null entry keeps the current skin.
        SkeletonDataAsset asset = GameDefine.instance.listShipInfo[type].listSkinSpineDataAsset[indexSkin];
        if (asset != null)
        {
            ChangeDataAsset(asset);
        }

        // Toggle laser 4
        if (type == 4)
        {
            lazer4.gameObject.SetActive(true);
        }
        else
        {
            lazer4.gameObject.SetActive(false);
        }

        // Toggle laser 8
        if (type == 8)
        {
            lazer8.SetActive(true);
        }
        else
        {
            lazer8.SetActive(false);
            // Leaving ship type 8 also clears the controller's isFireSheildStart flag.
            playerCtrl.isFireSheildStart = false;
        }

        playerCtrl.shipSaveInfo = GameManager.GetShipSaveInfo(type, indexSkin);

        // Deactivate shield if ship doesn't use it
        if (type != 7 && shieldShip8.activeInHierarchy)
        {
            // Its countdown and percentage text stop with it.
            StopCoroutine(deactiveShieldCrt);
            // DeactiveShield below resets currentShieldType to NOONE and clears safeLife.
            tShieldPercent.gameObject.SetActive(false);
            DeactiveShield();
        }

        Debug.Log("Max Power : " + playerCtrl.maxPower);

        // Adjust level if exceeds max
        if (playerCtrl.levelBull > playerCtrl.maxPower)
        {
            // maxPower can change with the new ship, for example a level of 12 on a ship with max
            // 10 drops to 10.
            playerCtrl.levelBull = playerCtrl.maxPower;
        }
        else if (playerCtrl.levelBull < playerCtrl.maxPower && playerCtrl.levelBull < playerCtrl.realLevelBull)
        {
            // Otherwise the level is raised back to realLevelBull while below max, for example
            // level 3, real level 6 and max 10 gives 6.
            playerCtrl.levelBull = playerCtrl.realLevelBull;
        }
    }

    // Activates shield of specific type
    public void ActiveShield(ShieldType type)
    {
        // Switching to a different type stops the running countdown and hides the old shield;
        // re-activating the same type skips this and starts a new countdown.
        if (type != currentShieldType)
        {
            if (deactiveShieldCrt != null)
            {
                StopCoroutine(deactiveShieldCrt);
                tShieldPercent.gameObject.SetActive(false);
            }
            DeactiveShield();
        }
        // SHIP8 is refused while its cooldown flag is set; any different shield was already
        // switched off above.
        if (type == ShieldType.SHIP8 && checkActive)
        {
            return;
        }
        currentShieldType = type;
        switch (type)
        {
            case ShieldType.ITEM:
                shieldItem.SetActive(true);
                // Durations are 8 seconds for ITEM, 4 for REBIRTH and 6 for SHIP8; the coroutine
                // is stored so it can be stopped early.
                deactiveShieldCrt = DeactiveShieldCoroutine(shieldItem, 8f);
                StartCoroutine(deactiveShieldCrt);
                break;
            case ShieldType.REBIRTH:
                shieldRebirth.SetActive(true);
                deactiveShieldCrt = DeactiveShieldCoroutine(shieldRebirth, 4f);
                StartCoroutine(deactiveShieldCrt);
                break;
            case ShieldType.SHIP8:
                shieldShip8.SetActive(true);
                deactiveShieldCrt = DeactiveShieldCoroutine(shieldShip8, 6f);
                StartCoroutine(deactiveShieldCrt);
                // The int overload of Random.Range gives 14 to 21, used as the number of seconds
                // until Check clears checkActive.
                Invoke("Check", UnityEngine.Random.Range(14, 22));
                checkActive = true;
                break;
        }
        // Set for every type passed in, NOONE included.
        safeLife = true;
    }

    private void Check()
    {
        checkActive = false;
    }

    // Coroutine to deactivate shield after time
    IEnumerator DeactiveShieldCoroutine(GameObject shieldObj, float time)
    {
        float remainingTime = time;
        // The text shows the share of time left, for example time 8 after 2 seconds gives 6/8,
        // shown as 75%; scaled deltaTime is used, so the countdown stops while timeScale is 0.
        tShieldPercent.gameObject.SetActive(true);
        while (remainingTime > 0f)
        {
            remainingTime -= Time.deltaTime;
            tShieldPercent.text = Mathf.Round((remainingTime / time) * 100f) + "%";
            yield return null;
        }
        tShieldPercent.gameObject.SetActive(false);
        // Only the object is hidden here; currentShieldType and safeLife keep their values until
        // DeactiveShield runs.
        shieldObj.SetActive(false);
    }

    // Deactivates current shield
    void DeactiveShield()
    {
        switch (currentShieldType)
        {
            case ShieldType.ITEM:
                shieldItem.SetActive(false);
                break;
            case ShieldType.REBIRTH:
                shieldRebirth.SetActive(false);
                break;
            case ShieldType.SHIP8:
                shieldShip8.SetActive(false);
                break;
        }
        // NOONE matches no case, so calling this with no shield only resets the state.
        currentShieldType = ShieldType.NOONE;
        safeLife = false;
    }

    // Activates super power mode
    public void SuperPower()
    {
        changeShipEffect.Play();
        shipWings.SetActive(true);
        playerCtrl.super = true;
        // Calling again while active resets the timer to 8 seconds rather than adding to it.
        superPowerTime = 8f;
    }

    // Stops super power mode
    void StopSuperPower()
    {
        shipWings.SetActive(false);
        playerCtrl.super = false;
    }

    // Counts down super power time
    void Update()
    {
        // Super time pauses outside PLAYING and runs in scaled time.
        if (superPowerTime > 0f && GameManager.gameState == GameState.PLAYING)
        {
            superPowerTime -= Time.deltaTime;
            if (superPowerTime <= 0f)
            {
                StopSuperPower();
            }
        }

        // Handle laser mechanics for type 4
        if (playerCtrl.typeBull == 4)
        {
            const float laze4MaxOffset = -100f;
            const float laze4MinOffset = 0f;
            const float laze4BaseWidth = 0.4f;
            const float laze4WidthScale = 0.04f;
            const float maxLaserDistance = 12.8f; // Distance for raycast
            // Scroll speed grows with level, for example level 3 moves the offset by 2 per second;
            // at -100 it wraps back to 0.
            laze4Offset -= Time.deltaTime * (playerCtrl.levelBull + 1) / 2f;
            if (laze4Offset < laze4MaxOffset)
            {
                laze4Offset = laze4MinOffset;
            }
            var shape = laze4Electric.shape;
            // The ray starts half a unit above the ship and reaches at most 12.8 units, against
            // the layers in maskCheck.
            Vector2 origin = mTransform.position + Vector3.up / 2f;
            Vector2 direction = mTransform.up;
            RaycastHit2D hit = Physics2D.Raycast(origin, direction, maxLaserDistance, playerCtrl.maskCheck);

            if (hit.collider != null)
            {
                // The electric effect is centred between ship and hit point, for example ship y -4
                // and hit y 2 gives centre -1 and a box length of 2 - (-4) - 0.3 = 5.7.
                laze4Electric.transform.position = new Vector3(mTransform.position.x, (hit.point.y + mTransform.position.y) / 2f, 0f);
                shape.box = new Vector3(1f, 1f, hit.point.y - mTransform.position.y - 0.3f);
                lazer4.SetPosition(1, hit.point);
                lazer4HitEffect.transform.position = new Vector3(hit.point.x, hit.point.y - 0.24f, 0f);
            }
            else
            {
                // With no hit, the beam runs to fixed world heights: the line ends at y 12 and the
                // hit effect sits at y 10.
                laze4Electric.transform.position = new Vector3(mTransform.position.x, mTransform.position.y + 5f, 0f);
                lazer4.SetPosition(1, new Vector3(mTransform.position.x, 12f, 0f));
                shape.box = new Vector3(1f, 1f, 10f);
                lazer4HitEffect.transform.position = new Vector3(mTransform.position.x, 10f, 0f);
            }

            lazer4.SetPosition(0, mTransform.position);
            // Super mode counts as level 13; at level 5 the electric scale is 0.2 + 5 * 0.017 =
            // 0.285 and the line width is 0.4 + 5 * 0.04 = 0.6.
            laze4Electric.transform.localScale = new Vector3(0.2f + (playerCtrl.super ? 13 : playerCtrl.levelBull) * 0.017f, 1f, 1f);
            lazer4HitEffect.transform.localScale = new Vector3(0.2f + (playerCtrl.super ? 13 : playerCtrl.levelBull) / 13f, 1f, 1f);
            lazer4.startWidth = laze4BaseWidth + (playerCtrl.super ? 13 : playerCtrl.levelBull) * laze4WidthScale;
            lazer4.endWidth = laze4BaseWidth + (playerCtrl.super ? 13 : playerCtrl.levelBull) * laze4WidthScale;
            lazer4.useWorldSpace = true;
            // Feeding the decreasing offset into the material's main texture makes the beam
            // texture scroll along the line.
            lazer4.material.SetTextureOffset("_MainTex", new Vector2(laze4Offset, 0f));
        }
        else if (playerCtrl.typeBull == 8)
        {
            Vector2 origin = mTransform.position + Vector3.up / 2f;
            Vector2 direction = mTransform.up;
            RaycastHit2D hit = Physics2D.Raycast(origin, direction, 12.8f, playerCtrl.maskCheck);
            // Only objects tagged Boss trigger effects, one per frame while the ray hits, jittered
            // by ±0.2 in x and -0.2 to 0.9 in y.
            if (hit.collider != null && hit.transform.tag == "Boss")
            {
                PoolManager.Spawn<HitBossEffect>("HitBossEffect", hit.point + new Vector2(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.2f, 0.9f)), Quaternion.Euler(0f, 0f, 0f), null);
            }
        }
    }

    public void SetLevelLaze(Vector3 target, Collider2D col)
    {
    }

    // Handles collision triggers (e.g., death logic)
    void OnTriggerEnter2D(Collider2D col)
    {
        // Touching a boss or its bullets kills the player only while PLAYING.
        if (col.CompareTag("BossBull") || col.CompareTag("Boss"))
        {
            // Outside PLAYING, contact with a boss or boss bullet is ignored.
            if (GameManager.gameState == GameState.PLAYING)
            {
                playerCtrl.Death();
            }
        }
    }

    // Item shield usage
    public void UseItemShield()
    {
        // Counts toward the booster quest and achievement, clears the pending-shield flag, hides
        // the button, and starts the 8-second item shield.
        DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
        AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_use_booster).completedValue++;
        GameManager.isUsingShield = false;
        btUseItemShield.SetActive(false);
        ActiveShield(ShieldType.ITEM);
    }

    // Item missile usage
    public void UseItemMissile()
    {
        DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
        AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_use_booster).completedValue++;
        // Kills any tween with the id "slowmotion" and restores timeScale to 1, so play returns to
        // normal speed at once.
        DOTween.Kill("slowmotion");
        Time.timeScale = 1f;
        GameManager.isUsingMissile = false;
        btUseItemMissile.SetActive(false);
        string groupName = typeof(Enemy).ToString();
        // The pool group name is built from the Enemy type's name; the true argument to
        // GetComponentsInChildren also collects inactive enemies.
        GameObject group = PoolManager.GetGroup(true, groupName + "_Active_Group");
        List<Enemy> list = new List<Enemy>();
        group.GetComponentsInChildren(true, list);

        foreach (var enemy in list)
        {
            enemy.Destroy2(true);
        }
        // The int overload returns 5 to 9 effects, placed at integer positions with x from -5 to 4
        // and y from -10 to 9.
        int effectCount = UnityEngine.Random.Range(5, 10);
        for (int i = 0; i < effectCount; i++)
        {
            PoolManager.Spawn<EnemyClearEffect>("EnemyClearEffect", new Vector3(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-10, 10), 0f), Quaternion.Euler(0f, 0f, 0f), null);
        }
    }
}
