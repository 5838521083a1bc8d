/*
 * Drives the player's ship during play: each frame Update moves the ship by the change in the
 * pointer's position, advances several shot timers and calls Shoot, which waits a per-weapon delay
 * and then calls Fire. Fire picks one of nine weapon routines by typeBull and passes either the
 * current power level or the top level 13 while super mode is on. Each routine spawns pooled
 * bullets or casts rays, and scales damage by the ship's saved power value and the Player's skin
 * index. The levelBull and super setters keep the power label in the gameplay popup in step. Death
 * either turns a hit into a rebirth (heart or spare endless life) or stops play and opens a
 * continue or lose popup.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
	public AudioSource AS_GUN;
	private ShipSaveInfo _shipSaveInfo;
	public GameObject fireEffect;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened controller.
	/// </summary>
	public static PlayerController Instance;
	public Vector2 maxXAndY;
	public Vector2 minXAndY;
	[HideInInspector]
	private bool checkPoint;
	public bool checkTouch;
	private float lastX;
	private float lastY;
	public LayerMask maskCheck;
	private GameObject[] bulletsRed;
	private GameObject[] bulletsGreen;
	private GameObject[] bulletsYellow;
	[Range(0f, 8f)]
	public int typeBull;
	[Range(0f, 13f)]
	private int _levelBull;
	/// <summary>
	/// Highest level ever assigned through levelBull. It only rises, so halving levelBull on an
	/// endless-mode death leaves it unchanged.
	/// </summary>
	public int realLevelBull;
	public float shootDelay;
	/// <summary>
	/// Seconds since the last main volley; Update adds Time.deltaTime and Shoot zeroes it after
	/// each Fire.
	/// </summary>
	private float sec;
	private float secBulet9;
	/// <summary>
	/// Time since the last four-rocket burst of typeBull 8, compared with bullet9SubArmDuration in
	/// FireSubAimBull9.
	/// </summary>
	private float secSubAimBulet9;
	/// <summary>
	/// Time since the last spread of small shots of typeBull 8, compared with bullet9SubDuration in
	/// FireSubBullet9.
	/// </summary>
	private float secSubBulet9;
	private float secSubBulet7;
	private bool _super;
	[HideInInspector]
	public float timesuper;
	private bool checkFade;
	private int timeFade;
	public AudioClip[] clip;
	/// <summary>
	/// Handle of the running IFireShieldBomb, kept so FireSheildBomb can stop an earlier run before
	/// starting another.
	/// </summary>
	private Coroutine bull9FireShieldCoroutine;
	private Player player;
	[HideInInspector]
	public int levelBulletSave;
	public ParticleSystem preparceShieldEffect;
	public CircleCollider2D sheildCollider;
	/// <summary>
	/// Latch for the side shots of typeBull 7: FireSub8 sets it and returns early while it is true,
	/// and EndSub or Death clears it.
	/// </summary>
	private bool checkFire;
	private Transform mTransform;
	private AudioSource mAudioSource;
	private float xPos;
	private float yPos;
	private int currentTypeBullet;
	private bool isTutorial;
	private bool levelBulletSet;

	/// <summary>
	/// Assigning the save info also sets maxPower from its level limit. Until then maxPower keeps
	/// its default of 1, and the levelBull label test compares against that value.
	/// </summary>
	public ShipSaveInfo shipSaveInfo {
		get {
			return _shipSaveInfo;
		}
		set {
			_shipSaveInfo = value;
			maxPower = value.levelLimit.GetValue();
		}
	}

	/// <summary>
	/// The setter also refreshes the power label unless super mode owns it. The label shows value +
	/// 1, so level 0 reads 1, and it shows the localized max title when value equals maxPower.
	/// Example: with maxPower 9, value 9 gives the max title and value 8 gives 9.
	/// </summary>
	public int levelBull {
		set {
			_levelBull = value;
			if (value > realLevelBull) {
				realLevelBull = value;
			}
			if (!super) {
				if (value == maxPower) {
					GameplayPopupControl.instance.tPower.text = LanguageManager.GetText(LanguageKey.title_max);
				} else {
					GameplayPopupControl.instance.tPower.text = (value + 1).ToString();
				}
			}
		}
		get {
			return _levelBull;
		}
	}

	/// <summary>
	/// Turning super on writes a fixed label; turning it off restores the label levelBull would
	/// show. Awake assigns false, so this path can run before the popup exists, and the null check
	/// then skips the label.
	/// </summary>
	public bool super {
		set {
			_super = value;
			if (value) {
				GameplayPopupControl.instance.tPower.text = "sMax";
			} else {
                if (GameplayPopupControl.instance != null) { 
				    if (levelBull == maxPower) {
					    GameplayPopupControl.instance.tPower.text = LanguageManager.GetText(LanguageKey.title_max);
				    } else {
					    GameplayPopupControl.instance.tPower.text = (levelBull + 1).ToString();
				    }
                }
			}
		}
		get {
			return _super;
		}
	}

	public bool isFireSheildStart { get; set; }

    /// <summary>
    /// Level at which the power label switches to the max title; the shipSaveInfo setter overwrites
    /// it.
    /// </summary>
    public int maxPower = 1;
	public float xMargin = 1f;
	public float yMargin = 1f;
	public float xSmooth = 8f;
	public float ySmooth = 8f;
	private Vector2 tempVec2 = Vector2.zero;
	[HideInInspector]
	public int countBull = 15;
	private float timeplaySound = 0.3f;
	/// <summary>
	/// Per-level laser damage read by FireLaze, index 0 to 13; index 13 is also the super value.
	/// </summary>
	private float[] dmgLaze = new float[] { 1.2f, 2.4f, 3.6f, 4.8f, 6f, 7.2f, 8.4f, 9.6f, 10.8f, 12f, 13.2f, 14.4f, 15.6f, 25f };
	private float[] dmgLazeShip9 = new float[] { 1.2f, 2.4f, 3.6f, 4.8f, 6f, 7.2f, 8.4f, 9.6f, 10.8f, 12f, 13.2f, 14.4f, 15.6f, 25f };
	private float[] bullet9SheildDamage = new float[] { 1.2f, 2.4f, 3.6f, 4.8f, 6f, 7.2f, 8.4f, 9.6f, 10.8f, 12f, 13.2f, 14.4f, 15.6f, 25f };
	/// <summary>
	/// Seconds between spreads of small shots for typeBull 8, by level: 5 at level 0 down to 3.6 at
	/// level 13.
	/// </summary>
	private float[] bullet9SubDuration = new float[] { 5f, 4.9f, 4.8f, 4.7f, 4.6f, 4.5f, 4.4f, 4.3f, 4.2f, 4.1f, 4f, 3.8f, 3.7f, 3.6f };
	/// <summary>
	/// Seconds between four-rocket bursts for typeBull 8, indexed by levelBull, from 4 down to 1.
	/// </summary>
	private float[] bullet9SubArmDuration = new float[] { 4f, 3.8f, 3.6f, 3.4f, 3.2f, 3f, 2.8f, 2.6f, 2.4f, 2.2f, 2f, 1.8f, 1.6f, 1f };
	/// <summary>
	/// Damage of each typeBull 8 rocket, by levelBull, before the power bonus.
	/// </summary>
	private float[] bullet9RocketDamage = new float[] { 3f, 3.3f, 3.6f, 3.9f, 4.2f, 4.5f, 4.8f, 5.1f, 5.4f, 5.7f, 6f, 6.3f, 6.6f, 6.9f };
	/// <summary>
	/// Base beam damage for typeBull 8. FireBull9Main adds the matching entry of the next table,
	/// times 0.55, and applies the sum to every collider on the beam's line.
	/// </summary>
	private float[] bullet9MainDamage = new float[] { 2.05f, 4.39f, 5.76f, 9.28f, 13.09f, 14.57f, 17.05f, 19.49f, 23.08f, 24.12f, 26.34f, 26.8f, 31.76f, 47.13f };
	private float[] bullet9MainDamageForEnemy = new float[] { 1.364f, 2.893f, 4.037f, 5.995f, 8.14f, 9.9f, 11.33f, 13.096f, 14.81f, 16.52f, 17.413f, 18.59f, 21.67f, 31.834f };
	/// <summary>
	/// Number of small shots per spread for typeBull 8, by level, from 4 up to 12.
	/// </summary>
	private int[] maxSubBullet = new int[] { 4, 4, 4, 6, 6, 6, 8, 8, 8, 8, 10, 10, 10, 12 };
	/// <summary>
	/// Scaled seconds IFireShieldBomb waits after spawning a shield bomb before another may start.
	/// </summary>
	public float delayBeforeFireShield = 8f;
	/// <summary>
	/// Cycle timer for the side shots of typeBull 6. Update resets it to -0.07 once it passes a
	/// level-based limit. FireAimBull7 and FireSubBull7Skill only fire while it is 0 or below,
	/// which opens a window of about 0.07 s per cycle.
	/// </summary>
	private float secCD = -0.07f;
	private float secSlow = 5f;
	public float minDropBonusDuration = 4f;

	/// <summary>
	/// Caches the transform and the Player component that nearly every method reads (skin index,
	/// shields, item buttons). The super assignment runs its setter, which touches the label only
	/// if the popup exists.
	/// </summary>
	private void Awake() {
		Instance = this;
		mTransform = transform;
		player = GetComponent<Player>();
		super = false;
		typeBull = 0;
	}

	/// <summary>
	/// Started from Update by the T key. It stops scaled time for five end-of-frame waits, which
	/// still complete at timeScale 0, then sets timeScale back to 1.
	/// </summary>
	private IEnumerator Test() {
		Time.timeScale = 0f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Time.timeScale = 1f;
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.T)) {
			StartCoroutine(Test());
		}
		// Input, timers and shooting only advance in the PLAYING state. TouchMove runs first, so
		// this frame's shots spawn at the ship's new position.
		if (GameManager.gameState == GameState.PLAYING) {
			TouchMove();
			sec += Time.deltaTime;
			secBulet9 += Time.deltaTime;
			secSubAimBulet9 += Time.deltaTime;
			secSubBulet9 += Time.deltaTime;
			secSubBulet7 += Time.deltaTime;
			secCD += Time.deltaTime;
			if (player.indexSkin == 2 && typeBull == 6) {
				// The limit is (14 - level) * 0.15 s, with 0.075 s in place of 0.15 for skin 2
				// with typeBull 6, and super counts as level 13. Example: level 4 without super
				// gives 10 * 0.15 = 1.5 s, so side shots have about 0.07 s open and then wait
				// until secCD passes 1.5. Super gives 0.15 s.
				if (secCD > ((14 - (!super ? levelBull : 13)) * 0.075f)) {
					secCD = -0.07f;
				}
			} else {
				if (secCD > ((14 - (!super ? levelBull : 13)) * 0.15f)) {
					secCD = -0.07f;
				}
			}
			// secCD is reset before Shoot, so a frame that resets it also opens the side-shot
			// window for this volley.
			Shoot();
		}
	}

	/// <summary>
	/// Called when the ship is hit, and does nothing while any of the three shields is active. A
	/// heart, or a spare endless life, turns the hit into a rebirth shield and returns. Otherwise
	/// play stops and a continue or lose popup is shown.
	/// </summary>
	public void Death() {
		// FireBull8(int) reactivates the SHIP8 shield on every volley of typeBull 7, so this check
		// also covers that weapon while it fires.
		if (player.shieldItem.activeInHierarchy || player.shieldRebirth.activeInHierarchy || player.shieldShip8.activeInHierarchy) {
			return;
		}
		if (GameManager.gameState == GameState.PLAYING) {
			SoundManager.instance.PlaySoundOnly(AudioClipType.BOMB1);
			player.btUseItemMissile.SetActive(false);
			player.btUseItemShield.SetActive(false);
			// The death effect spawns before the rebirth decision, so it plays even when the ship
			// survives.
			PoolManager.Spawn<ShipDieEffect>("ShipDieEffect", mTransform.position, Quaternion.Euler(0f, 0f, 0f), null);
			// The heart is consumed first, so a later hit needs another heart. Using it also
			// counts toward a daily quest and the booster achievement.
			if (GameManager.isUsingHeart) {
				GameManager.isUsingHeart = false;
				player.ActiveShield(Player.ShieldType.REBIRTH);
				DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
				AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_use_booster).completedValue++;
				return;
			} else if (GameManager.currentGameMode == GameMode.ENDLESS) {
				// With more than one life left, the ship is reborn and loses a life. The last life
				// is still decremented and then falls through to the game-over path below.
				if (GameplayControl.instance.endlessModeLife > 1) {
					player.ActiveShield(Player.ShieldType.REBIRTH);
					GameplayControl.instance.endlessModeLife -= 1;
					// Halves the power level with integer division and a floor of 1: 7 becomes 3,
					// 1 stays 1, and 0 becomes 1.
					levelBull = levelBull <= 1 ? 1 : levelBull / 2;
					return;
				} else {
					GameplayControl.instance.endlessModeLife -= 1;
				}
			}
			// Any slow motion started by TouchMove is cancelled and time restored before the
			// popups open.
			DOTween.Kill("slowmotion");
			Time.timeScale = 1f;
			// Clears pooled bullets and stops this controller's coroutines and invokes. This drops
			// pending delayed shots from Shooting7 and the wait inside IFireShieldBomb.
			PoolManager.ClearAll<BulletController>();
			StopAllCoroutines();
			CancelInvoke();
			// EndSub was cancelled with the rest, so the type 7 side shots are freed here.
			checkFire = false;
			player.CancelInvoke();
			player.StopAllCoroutines();
			// Goes to SAVE_LIFE while the level has continues left, otherwise to LOSE_POPUP; the
			// state is set before ShowPopup is called.
			if (GameplayControl.instance.continuePlayLevel < GameManager.maxcontinuePlayLevel) {
				GameManager.gameState = GameState.SAVE_LIFE;
				GameplayPopupControl.instance.ShowPopup();
			} else {
				GameManager.gameState = GameState.LOSE_POPUP;
				GameplayPopupControl.instance.ShowPopup();
			}
			// Deactivating the object stops Update, so no input or shooting runs until the object
			// is active again.
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Adds the drag delta to the current position and clamps each axis to a fixed box: x in [-3.2,
	/// 3.2] and y in [-6, 6] world units. Example: x 3.0 plus a delta of 0.5 gives 3.5, which is
	/// clamped to 3.2.
	/// </summary>
	private void Move(Vector2 direction) {
		Vector2 min = new Vector2(-3.2f, -6.0f);
		Vector2 max = new Vector2(3.2f, 6.0f);
		Vector2 pos = (Vector2)mTransform.position + direction;
		pos.x = Mathf.Clamp(pos.x, min.x, max.x);
		pos.y = Mathf.Clamp(pos.y, min.y, max.y);
		mTransform.position = pos;
	}

    /// <summary>
    /// The same cancel-and-restore pair that TouchMove and Death run inline, exposed for other
    /// callers.
    /// </summary>
    public void StopSlowMotionEffect()
    {
        DOTween.Kill("slowmotion");
        Time.timeScale = 1f;
    }

	/// <summary>
	/// Moves the ship by the frame-to-frame change in the pointer's world position rather than
	/// snapping it under the finger. On release it also drives the item buttons and slow motion.
	/// </summary>
	private void TouchMove() {
		if (Input.touchCount > 0) {
			var eventSystem = EventSystem.current;
			var touch = Input.GetTouch(0);
			// A touch over a UI element ends the method early, so neither the ship nor lastX and
			// lastY change that frame.
			if (eventSystem.IsPointerOverGameObject(touch.fingerId)) {
				return;
			}
		}
		// On mobile the phase of the first touch decides Began, Ended and Moving, with Stationary
		// counting as moving. Elsewhere the left mouse button decides them.
		var Began = Application.isMobilePlatform ? ((Input.touchCount > 0) ? (Input.GetTouch(0).phase == TouchPhase.Began) : false) : Input.GetMouseButtonDown(0);
		var Ended = Application.isMobilePlatform ? ((Input.touchCount > 0) ? (Input.GetTouch(0).phase == TouchPhase.Ended) : false) : Input.GetMouseButtonUp(0);
		var Moving = Application.isMobilePlatform ? ((Input.touchCount > 0) ? (((Input.GetTouch(0).phase == TouchPhase.Moved) || (Input.GetTouch(0).phase == TouchPhase.Stationary))) : false) : Input.GetMouseButton(0);
		// Reset each frame, so lastX and lastY become 0 on frames with no input. The next Began
		// overwrites them before any delta is taken.
		xPos = 0;
		yPos = 0;
		// A new press hides the item buttons, cancels slow motion and arms checkTouch. The ship
		// does not move on this frame; only the start point is recorded.
		if (Began) {
			player.btUseItemMissile.SetActive(false);
			player.btUseItemShield.SetActive(false);
			DOTween.Kill("slowmotion");
			Time.timeScale = 1f;
			checkTouch = true;
			Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			xPos = touchPosition.x;
			yPos = touchPosition.y;
		} else if (Moving) {
			Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			xPos = touchPosition.x;
			yPos = touchPosition.y;
			// Delta against last frame's point. Example: last (1.0, -2.0) and now (1.3, -1.8) move
			// the ship by (0.3, 0.2).
			if (checkTouch) {
				tempVec2.x = xPos - lastX;
				tempVec2.y = yPos - lastY;
				Move(tempVec2);
			}
		} else if (Ended) {
			// On release while a missile or shield item is held, time eases toward 0.3 over 2 s
			// under the tween id slowmotion, and the matching buttons appear. Began, Death and
			// StopSlowMotionEffect kill that tween by its id.
			if (GameManager.gameState == GameState.PLAYING) {
				if (GameManager.isUsingMissile || GameManager.isUsingShield) {
					DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 0.3f, 2f).SetId("slowmotion");
					if (GameManager.isUsingMissile) {
						player.btUseItemMissile.SetActive(true);
					}
					if (GameManager.isUsingShield) {
						player.btUseItemShield.SetActive(true);
					}
				}
			}
			checkTouch = false;
		}
		// Stored for the next frame's delta.
		lastX = xPos;
		lastY = yPos;
		// The item button group follows the ship on every frame that is not cut short above.
		player.useItemGroup.transform.position = transform.position;
	}

	/// <summary>
	/// Chooses the delay for the current weapon and fires once sec reaches it. The later ifs
	/// override the default, so each type's own value wins.
	/// </summary>
	private void Shoot() {
		// Super mode uses flat delays with 0.12 s as the fallback; types 1, 3 and 4 keep that
		// fallback.
		if (super) {
			shootDelay = 0.12f;
			if (typeBull == 2) {
				shootDelay = 0.05f;
			}
			if (typeBull == 0) {
				shootDelay = 0.108f;
			}
			if (typeBull == 5) {
				shootDelay = 0.07f;
			}
			if (typeBull == 6) {
				shootDelay = 0.08f;
			}
			if (typeBull == 7) {
				shootDelay = 0.08f;
			}
			if (typeBull == 8) {
				shootDelay = 0.07f;
			}
			if (typeBull == 9) {
				shootDelay = 0.06f;
			}
			// Returns until enough time has passed. sec is zeroed after a volley, so any time past
			// the delay is dropped rather than carried over.
			if (sec < shootDelay) {
				return;
			}
			Fire(true);
			sec = 0;
		} else {
			// The normal-mode fallback is 0.115 s. Types 1 and 4 keep it, and so does type 2 at
			// level 4 or lower.
			shootDelay = 0.115f;
			if (typeBull == 2 && levelBull > 4) {
				// typeBull / 2 is integer division and equals 1 here, so the delay falls 0.0075 s
				// per level above 4. Level 8 gives 0.12 - 0.03 = 0.09 s, and level 13 gives 0.0525
				// s.
				shootDelay = (float)(0.12 - 0.0075 * (levelBull - 4) * (typeBull / 2));
			}
			if (typeBull == 0) {
				shootDelay = 0.108f;
			}
			if (typeBull == 3) {
				shootDelay = 0.080f;
			}
			if (typeBull == 5) {
				// Shortens by 0.005 s per level: level 0 fires every 0.15 s and level 10 every
				// 0.10 s.
				shootDelay = (float)(0.15 - levelBull * 0.005);
			}
			if (typeBull == 6) {
				shootDelay = 0.08f;
			}
			if (typeBull == 7) {
				shootDelay = 0.08f;
			}
			if (typeBull == 8) {
				shootDelay = 0.07f;
			}
			if (typeBull == 9) {
				shootDelay = 0.06f;
			}
			if (sec < shootDelay) {
				return;
			}
			Fire();
			sec = 0;
		}
	}

	/// <summary>
	/// Turns on the muzzle effect, plays the weapon's sound on AS_GUN and calls the routine for
	/// typeBull. The parameter shadows the super property; when true, the routine gets level 13
	/// instead of levelBull.
	/// </summary>
	private void Fire(bool super = false) {
		fireEffect.SetActive(true);
		// A value outside 0 to 8 matches no case, so only the muzzle effect turns on.
		switch (typeBull) {
			case 0:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.RED_GUN, 0.1f);
				if (super) {
					FireRed(13);
				} else {
					FireRed(levelBull);
				}
				break;
			case 1:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.RED_GUN, 0.1f);
				if (super) {
					FireGreen(13);
				} else {
					FireGreen(levelBull);
				}
				break;
			case 2:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.YELLOW_GUN, 0.1f);
				if (super) {
					FireYellow(13);
				} else {
					FireYellow(levelBull);
				}
				break;
			case 3:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.DAN_3, 0.1f);
				if (super) {
					FireBull4(13);
				} else {
					FireBull4(levelBull);
				}
				break;
			case 4:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.LASER_9, 0.1f);
				if (super) {
					FireLaze(dmgLaze, true);
				} else {
					FireLaze(dmgLaze, false);
				}
				break;
			case 5:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.DAN_3, 0.1f);
				if (super) {
					FireBull6(13);
				} else {
					FireBull6(levelBull);
				}
				break;
			case 6:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.DAN_6, 0.1f);
				if (super) {
					FireBull7(13);
				} else {
					FireBull7(levelBull);
				}
				break;
			case 7:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.DAN_6, 0.1f);
				if (super) {
					FireBull8(13);
				} else {
					FireBull8(levelBull);
				}
				break;
			case 8:
				SoundManager.instance.PlaySoundSelf(AS_GUN, AudioClipType.DAN_8, 0.1f);
				if (super) {
					FireBull9(13);
				} else {
					FireBull9(levelBull);
				}
				break;
		}
	}

	/// <summary>
	/// Spawns one pooled bullet at posFire, turned rot degrees about z. A spawn that returns null
	/// is skipped.
	/// </summary>
	private void FireRed(Vector3 posFire, float rot, float dmg = 1f, float speed = 14f) {
		// Each point of power above 10 adds 10% of dmg, and each point below 10 subtracts 10%.
		// Example: power 12 gives powerPlus 2, so dmg 1 becomes 1.2.
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		BulletController b = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, rot)));
		if (b != null) {
			var damage = dmg + (float)(dmg * 10 * powerPlus / 100.0);
			// type is fixed at 1 here, so the first branch runs and adds a quarter of dmg; the
			// example above ends at 1.45.
			var type = 1;
			var idImg = 0;
			if (type == 1) {
				damage += dmg * 0.25f;
				idImg = 24;
			} else if (type == 2) {
				damage += dmg * 0.5f;
				idImg = 25;
			} else if (type == 3) {
				damage += dmg;
				idImg = 26;
			}
			// The final damage goes to setBull with the weapon index, the skin index and the
			// constant 8 this weapon uses.
			b.setBull(typeBull, player.indexSkin, 8, damage, speed, null);
		}
	}

	/// <summary>
	/// Builds the typeBull 0 volley from a point 1 unit above the ship. Each level is its own if,
	/// so a level outside 0 to 13 fires nothing.
	/// </summary>
	private void FireRed(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 1;
		// Levels 0 to 2 fire straight, side by side. From level 3 the bullets leave one point and
		// fan out symmetrically by angle, and the count grows by one per level, from 4 at level 3
		// to 13 at level 12.
		if (level == 0) {
			FireRed(pos, 0, 1f, 14f);
		}
		if (level == 1) {
			FireRed(pos + new Vector3(0.08f, 0f, 0f), 0);
			FireRed(pos + new Vector3(-0.08f, 0f, 0f), 0);
		}
		if (level == 2) {
			FireRed(pos + new Vector3(0f, 0.1f, 0f), 0);
			FireRed(pos + new Vector3(-0.16f, 0f, 0f), 0);
			FireRed(pos + new Vector3(0.16f, 0f, 0f), 0);
		}
		if (level == 3) {
			FireRed(pos, 2, 1f, 14f);
			FireRed(pos, -2, 1f, 14f);
			FireRed(pos, 5, 1f, 14f);
			FireRed(pos, -5, 1f, 14f);
		}
		if (level == 4) {
			FireRed(pos, 2.5f, 1f, 14f);
			FireRed(pos, -2.5f, 1f, 14f);
			FireRed(pos, 5f, 1f, 14f);
			FireRed(pos, -5f, 1f, 14f);
			FireRed(pos, 0f, 1f, 14f);
		}
		if (level == 5) {
			FireRed(pos, 2, 1f, 14f);
			FireRed(pos, -2, 1f, 14f);
			FireRed(pos, 4, 1f, 14f);
			FireRed(pos, -4, 1f, 14f);
			FireRed(pos, 6, 1f, 14f);
			FireRed(pos, -6, 1f, 14f);
		}
		if (level == 6) {
			FireRed(pos, 2.5f, 1f, 14f);
			FireRed(pos, -2.5f, 1f, 14f);
			FireRed(pos, 5f, 1f, 14f);
			FireRed(pos, -5f, 1f, 14f);
			FireRed(pos, 0f, 1f, 14f);
			FireRed(pos, 7.5f, 1f, 14f);
			FireRed(pos, -7.5f, 1f, 14f);
		}
		if (level == 7) {
			FireRed(pos, 2, 1f, 14f);
			FireRed(pos, -2, 1f, 14f);
			FireRed(pos, 4, 1f, 14f);
			FireRed(pos, -4, 1f, 14f);
			FireRed(pos, 6, 1f, 14f);
			FireRed(pos, -6, 1f, 14f);
			FireRed(pos, 8, 1f, 14f);
			FireRed(pos, -8, 1f, 14f);
		}
		if (level == 8) {
			FireRed(pos, 2.5f, 1f, 14f);
			FireRed(pos, -2.5f, 1f, 14f);
			FireRed(pos, 5f, 1f, 14f);
			FireRed(pos, -5, 1f, 14f);
			FireRed(pos, 0, 1f, 14f);
			FireRed(pos, 7.5f, 1f, 14f);
			FireRed(pos, -7.5f, 1f, 14f);
			FireRed(pos, 10f, 1f, 14f);
			FireRed(pos, -10f, 1f, 14f);
		}
		if (level == 9) {
			FireRed(pos, 2, 1f, 14f);
			FireRed(pos, -2, 1f, 14f);
			FireRed(pos, 4, 1f, 14f);
			FireRed(pos, -4, 1f, 14f);
			FireRed(pos, 6, 1f, 14f);
			FireRed(pos, -6, 1f, 14f);
			FireRed(pos, 8, 1f, 14f);
			FireRed(pos, -8, 1f, 14f);
			FireRed(pos, 10, 1f, 14f);
			FireRed(pos, -10, 1f, 14f);
		}
		if (level == 10) {
			FireRed(pos, 2.5f, 1f, 14f);
			FireRed(pos, -2.5f, 1f, 14f);
			FireRed(pos, 5f, 1f, 14f);
			FireRed(pos, -5f, 1f, 14f);
			FireRed(pos, 0f, 1f, 14f);
			FireRed(pos, 7.5f, 1f, 14f);
			FireRed(pos, -7.5f, 1f, 14f);
			FireRed(pos, 10f, 1f, 14f);
			FireRed(pos, -10f, 1f, 14f);
			FireRed(pos, 12.5f, 1f, 14f);
			FireRed(pos, -12.5f, 1f, 14f);
		}
		if (level == 11) {
			FireRed(pos, 1.5f, 1f, 14f);
			FireRed(pos, -1.5f, 1f, 14f);
			FireRed(pos, 3.5f, 1f, 14f);
			FireRed(pos, -3.5f, 1f, 14f);
			FireRed(pos, 5.5f, 1f, 14f);
			FireRed(pos, -5.5f, 1f, 14f);
			FireRed(pos, 7.5f, 1f, 14f);
			FireRed(pos, -7.5f, 1f, 14f);
			FireRed(pos, 9.5f, 1f, 14f);
			FireRed(pos, -9.5f, 1f, 14f);
			FireRed(pos, 11.5f, 1f, 14f);
			FireRed(pos, -11.5f, 1f, 14f);
		}
		if (level == 12) {
			FireRed(pos, 1.5f, 1f, 14f);
			FireRed(pos, -1.5f, 1f, 14f);
			FireRed(pos, 3.5f, 1f, 14f);
			FireRed(pos, -3.5f, 1f, 14f);
			FireRed(pos, 5.5f, 1f, 14f);
			FireRed(pos, -5.5f, 1f, 14f);
			FireRed(pos, 0f, 1f, 14f);
			FireRed(pos, 7.5f, 1f, 14f);
			FireRed(pos, -7.5f, 1f, 14f);
			FireRed(pos, 9.5f, 1f, 14f);
			FireRed(pos, -9.5f, 1f, 14f);
			FireRed(pos, 11.5f, 1f, 14f);
			FireRed(pos, -11.5f, 1f, 14f);
		}
		// The super level fires 11 bullets, fewer than level 12, but each has damage 2 and speed
		// 16.
		if (level == 13) {
			FireRed(pos, 2.5f, 2f, 16);
			FireRed(pos, -2.5f, 2f, 16);
			FireRed(pos, 5, 2f, 16);
			FireRed(pos, -5f, 2f, 16);
			FireRed(pos, 0, 2, 16);
			FireRed(pos, 7.5f, 2f, 16);
			FireRed(pos, -7.5f, 2, 16);
			FireRed(pos, 10, 2f, 16);
			FireRed(pos, -10, 2f, 16);
			FireRed(pos, 12.5f, 2f, 16);
			FireRed(pos, -12.5f, 2f, 16);
		}
	}

	/// <summary>
	/// Spawns one rotated typeBull 1 bullet with the power bonus, then adds a skin bonus computed
	/// on the base dmg: 60% for skin 1 and 150% for skin 2. Example: dmg 1.1 with powerPlus 0 and
	/// skin 2 gives 1.1 + 1.65 = 2.75.
	/// </summary>
	private void FireGreen(Vector3 posFire, float rot, int type, float dmg, float speed) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		BulletController b = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, rot)));
		if (b != null) {
			var damage = dmg + (float)(powerPlus * 10 * dmg / 100.0);
			int idSkin = player.indexSkin;
			if (idSkin == 1) {
				damage += dmg * 0.6f;
			}
			if (idSkin == 2) {
				damage += dmg * 1.5f;
			}
			b.setBull(typeBull, idSkin, 1, damage, speed);
		}
	}

	/// <summary>
	/// Volleys come from a point 1 unit above the ship. Side bullets at x ±0.25, ±0.65 and ±0.85
	/// tilt outward, and the outer ones start 0.1 or 0.4 lower. The count goes from 1 at level 0 to
	/// 13 at level 12.
	/// </summary>
	private void FireGreen(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 1;
		if (level == 0) {
			FireGreen(pos, 0, 1, 1.1f, 14f);
		}
		if (level == 1) {
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), 0, 1, 1.1f, 14f);
		}
		if (level == 2) {
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), 0, 1, 1.1f, 14f);
		}
		if (level == 3) {
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 7.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -7.5f, 1, 1.1f, 14f);
		}
		if (level == 4) {
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0f, 0f, 0f), 0f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -5f, 1, 1.1f, 14f);
		}
		if (level == 5) {
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 6.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -6.5f, 1, 1.1f, 14f);
		}
		if (level == 6) {
			FireGreen(pos + new Vector3(-0.25f, 0, 0), 6.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0f, 0f, 0f), 0f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -6.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
		}
		if (level == 7) {
			FireGreen(pos + new Vector3(-0.25f, 0, 0), 6.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -6.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
		}
		if (level == 8) {
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0f, 0f, 0f), 0f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -15f, 1, 1.1f, 14f);
		}
		if (level == 9) {
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -15f, 1, 1.1f, 14f);
		}
		if (level == 10) {
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -15f, 1, 1.1f, 14f);
		}
		if (level == 11) {
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -15f, 1, 1.1f, 14f);
		}
		if (level == 12) {
			FireGreen(pos + new Vector3(-0.85f, -0.4f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 0, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -5f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.85f, -0.4f, 0f), -15f, 1, 1.1f, 14f);
		}
		// Level 13 fires 15 bullets: the nine middle ones carry 2.1 or 2.2 damage, and the three
		// on each edge keep 1.1.
		if (level == 13) {
			FireGreen(pos + new Vector3(-0.85f, -0.4f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.85f, -0.4f, 0f), 20f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(-0.65f, -0.1f, 0f), 10f, 1, 2.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 10f, 1, 2.1f, 14f);
			FireGreen(pos + new Vector3(-0.25f, 0f, 0f), 5f, 1, 2.1f, 14f);
			FireGreen(pos + new Vector3(0.075f, 0f, 0f), -2.5f, 1, 2.2f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 0, 1, 2.2f, 14f);
			FireGreen(pos + new Vector3(-0.075f, 0f, 0f), 2.5f, 1, 2.2f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0, 0), -5f, 1, 2.2f, 14f);
			FireGreen(pos + new Vector3(0.25f, 0f, 0f), -10f, 1, 2.2f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -10f, 1, 2.2f, 14f);
			FireGreen(pos + new Vector3(0.65f, -0.1f, 0f), -15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.85f, -0.4f, 0f), -15f, 1, 1.1f, 14f);
			FireGreen(pos + new Vector3(0.85f, -0.4f, 0f), -20f, 1, 1.1f, 14f);

		}
	}

	/// <summary>
	/// Always spawns straight up. The power bonus is applied first, then skin 1 multiplies the
	/// result by 1.5, so the skin bonus also scales the power part. Example: dmg 1 with powerPlus 5
	/// becomes 1.5, and 2.25 with skin 1.
	/// </summary>
	private void FireYellow(Vector3 posFire, float dmg, float speed) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		BulletController b = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		if (b != null) {
			dmg += (float)(dmg * 10 * powerPlus / 100.0);
			int skin = player.indexSkin;
			int idImg = 5;
			if (skin == 1) {
				dmg += dmg * 0.5f;
				idImg = 42;
			}
			b.setBull(typeBull, skin, 0, dmg, speed);
		}
	}

	/// <summary>
	/// Volleys start 0.7 above the ship and widen to seven parallel bullets by level 6. From level
	/// 7 the count stays at seven while speed climbs from 14 to 28 and some bullets get damage 2,
	/// or 1.5 on one bullet at level 12.
	/// </summary>
	private void FireYellow(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 0.7f;
		if (level == 0) {
			FireYellow(pos, 1f, 14f);
		}
		if (level == 1) {
			FireYellow(pos + new Vector3(-0.1f, 0f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.1f, 0f, 0f), 1f, 14f);
		}
		if (level == 2) {
			FireYellow(pos + new Vector3(0f, 0, 0), 1f, 14f);
			FireYellow(pos + new Vector3(0.28f, -0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.28f, -0.1f, 0f), 1f, 14f);
		}
		if (level == 3) {
			FireYellow(pos + new Vector3(0.08f, 0f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.08f, 0f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.28f, -0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.28f, -0.1f, 0f), 1f, 14f);
		}
		if (level == 4) {
			FireYellow(pos + new Vector3(0f, 0.03f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.15f, 0f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.15f, 0f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.28f, -0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.28f, -0.1f, 0f), 1f, 14f);
		}
		if (level == 5) {
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 14f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 14f);
		}
		if (level == 6) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 14f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 14f);
		}
		if (level == 7) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 2f, 14f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 14f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 14f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 14f);
		}
		if (level == 8) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 2f, 16f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 16f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 16f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 16f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 16f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 16f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 16f);
		}
		if (level == 9) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 1f, 18f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 18f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 18f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 18f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 18f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 18f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 18f);
		}
		if (level == 10) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 2f, 20f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 20f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 20f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 20f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 20f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 20f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 20f);
		}
		if (level == 11) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 2f, 22f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 2f, 22f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 22f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 22f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 22f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 22f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 22f);
		}
		if (level == 12) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 2f, 23f);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 1f, 23f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 1f, 23f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 1f, 23f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 23f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 23f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1.5f, 23f);
		}
		if (level == 13) {
			FireYellow(pos + new Vector3(0f, 0.15f, 0f), 2f, 28);
			FireYellow(pos + new Vector3(0.15f, 0.1f, 0f), 2f, 28f);
			FireYellow(pos + new Vector3(-0.15f, 0.1f, 0f), 2f, 28f);
			FireYellow(pos + new Vector3(0.32f, 0.05f, 0f), 2f, 28f);
			FireYellow(pos + new Vector3(-0.32f, 0.05f, 0f), 1f, 28f);
			FireYellow(pos + new Vector3(0.47f, 0, 0), 1f, 28f);
			FireYellow(pos + new Vector3(-0.47f, 0f, 0f), 1f, 28f);
		}
	}

	/// <summary>
	/// Spawns the centre shot of typeBull 3. The power bonus here is 8% per point (10% times 0.8).
	/// The skin bonus, computed on the base dmg, adds half of dmg for skin 1 or all of dmg for skin
	/// 2.
	/// </summary>
	private void FireBull4(Vector3 posFire, float rot, int type, float dmg, float speed) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		BulletController b = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, rot)));
		if (b != null) {
			var damage = dmg + (float)(powerPlus * 10 * dmg / 100.0 * 0.8f);
			int idSkin = player.indexSkin;
			int idImg = 0;
			if (idSkin == 1) {
				damage += 0.5f * dmg;
				idImg = 28;
			}
			if (idSkin == 2) {
				damage += dmg;
				idImg = 39;
			}
			// (type - 5) / 2 is integer division: type 6 gives 0, types 7 and 8 give 1, and type 9
			// gives 2.
			b.setBull(typeBull, idSkin, (type - 5) / 2, damage, speed);
		}
	}

	/// <summary>
	/// One centre shot at speed 40, plus pairs of homing shots from FireAim starting at level 2.
	/// There is one pair at levels 2 to 5, two at 6 to 8, three at 9 to 10, four at 11 to 12 and
	/// five at 13, with the outer pairs tilted up to ±60 degrees.
	/// </summary>
	private void FireBull4(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 0.7f;
		switch (level) {
			case 0:
				FireBull4(pos, 0, 6, 1f, 40f);
				break;
			case 1:
				FireBull4(pos, 0, 7, 2f, 40f);
				break;
			case 2:
				FireBull4(pos, 0, 6, 1f, 40f);
				// Each FireAim call runs its own CircleCast to pick a target, so a volley with
				// many pairs repeats the search for every bullet.
				FireAim(pos + new Vector3(0.5f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0f, 0f), 15, getDirLeft());
				break;
			case 3:
				FireBull4(pos, 0, 7, 2f, 40f);
				FireAim(pos + new Vector3(0.5f, 0f, 0f), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0f, 0f), 15, getDirLeft());
				break;
			case 4:
				FireBull4(pos, 0, 8, 3f, 40f);
				FireAim(pos + new Vector3(0.5f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0f, 0f), 15, getDirLeft());
				break;
			case 5:
				FireBull4(pos, 0, 9, 4f, 40f);
				FireAim(pos + new Vector3(0.5f, 0f, 0f), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0f, 0f), 15, getDirLeft());
				break;
			case 6:
				FireBull4(pos, 0, 8, 3f, 40f);
				FireAim(pos + new Vector3(0.5f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				break;
			case 7:
				FireBull4(pos, 0, 9, 4f, 40f);
				FireAim(pos + new Vector3(0.5f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				break;
			case 8:
				FireBull4(pos, 0, 9, 5f, 40f);
				FireAim(pos + new Vector3(0.5f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				break;
			case 9:
				FireBull4(pos, 0, 8, 4f, 40f);
				FireAim(pos + new Vector3(0.6f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.6f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				FireAim(pos + new Vector3(0.5f, 0, 0), -5, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 5, getDirLeft());
				break;
			case 10:
				FireBull4(pos, 0, 9, 5f, 40f);
				FireAim(pos + new Vector3(0.6f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.6f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				FireAim(pos + new Vector3(0.5f, 0, 0), -5, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 5, getDirLeft());
				break;
			case 11:
				FireBull4(pos, 0, 8, 4f, 40f);
				FireAim(pos + new Vector3(0.6f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.6f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				FireAim(pos + new Vector3(0.5f, 0f, 0f), -5, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 5, getDirLeft());
				FireAim(pos + new Vector3(0.8f, 0, 0), -45, getDirRight());
				FireAim(pos + new Vector3(-0.8f, 0, 0), 45, getDirLeft());
				break;
			case 12:
				FireBull4(pos, 0, 9, 5f, 40f);
				FireAim(pos + new Vector3(0.6f, 0f, 0f), -15, getDirRight());
				FireAim(pos + new Vector3(-0.6f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				FireAim(pos + new Vector3(0.5f, 0, 0), -5, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 5, getDirLeft());
				FireAim(pos + new Vector3(0.8f, 0, 0), -45, getDirRight());
				FireAim(pos + new Vector3(-0.8f, 0, 0), 45, getDirLeft());
				break;
			case 13:
				// The super level raises the centre shot's damage to 11.
				FireBull4(pos, 0, 9, 11f, 40f);
				FireAim(pos + new Vector3(0.6f, 0, 0), -15, getDirRight());
				FireAim(pos + new Vector3(-0.6f, 0, 0), 15, getDirLeft());
				FireAim(pos + new Vector3(0.7f, 0, 0), -30, getDirRight());
				FireAim(pos + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
				FireAim(pos + new Vector3(0.5f, 0, 0), -5, getDirRight());
				FireAim(pos + new Vector3(-0.5f, 0, 0), 5, getDirLeft());
				FireAim(pos + new Vector3(0.8f, 0, 0), -45, getDirRight());
				FireAim(pos + new Vector3(-0.8f, 0, 0), 45, getDirLeft());
				FireAim(pos + new Vector3(0.8f, 0, 0), -60, getDirRight());
				FireAim(pos + new Vector3(-0.8f, 0, 0), 60, getDirLeft());
				break;

		}
	}

	/// <summary>
	/// Side homing shot for typeBull 3, with a base damage that does not depend on the level.
	/// </summary>
	private void FireAim(Vector3 posFire, float rot, Transform dir) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		BulletController b = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, rot)));
		if (b != null) {
			// powerPlus / 10 is integer division, so the bonus moves in whole steps. Power 25
			// gives 1 + 1 = 2, power 19 gives 1, and power 5 gives -5 / 10 = 0, so damage stays 1.
			float damage = 1 + powerPlus / 10;
			int idSkin = player.indexSkin;
			int idImg = 10;
			// Skin 1 multiplies the damage by 1.5 and skin 2 doubles it; for example, damage 2
			// with skin 2 becomes 4.
			if (idSkin == 1) {
				damage += 0.5f * damage;
				idImg = 28;
			}
			if (idSkin == 2) {
				damage += damage;
				idImg = 39;
			}
			// Uses the first sub-bullet sprite of the current ship entry. It passes the target
			// transform to setBull with speed 15; the transform is null when nothing was found.
			b.setBull(GameDefine.instance.listShipInfo[typeBull].listSubBulletSprites[0], 3, damage, 15, dir);
		}
	}

	/// <summary>
	/// Sweeps a circle of radius 3 from 1 unit right of the ship, along its up axis for 12.8 units,
	/// against maskCheck. Returns the first hit collider's transform, or null when nothing is hit.
	/// </summary>
	private Transform getDirRight() {
		RaycastHit2D hit = Physics2D.CircleCast(mTransform.position + Vector3.right, 3, mTransform.up, 12.8f, maskCheck);
		if (hit.collider != null) {
			return hit.collider.transform;
		}
		return null;
	}

	/// <summary>
	/// Mirror of getDirRight, starting 1 unit to the left of the ship.
	/// </summary>
	private Transform getDirLeft() {
		RaycastHit2D hit = Physics2D.CircleCast(mTransform.position + Vector3.left, 3, mTransform.up, 12.8f, maskCheck);
		if (hit.collider != null) {
			return hit.collider.transform;
		}
		return null;
	}
	/// <summary>
	/// Handles typeBull 4 as an instant hit instead of a bullet. Up to three rays are cast, and
	/// only the first one that hits, in the order centre, left, right, deals damage and sets the
	/// beam end through SetLevelLaze.
	/// </summary>
	private void FireLaze(float[] dmgLaze, bool isSuper = false) {
		RaycastHit2D hitCenter = Physics2D.Raycast((mTransform.position + Vector3.up / 2), mTransform.up, 12.8f, maskCheck);
		// The side rays start 1 unit up and 0.1 + 0.02 * levelBull to each side, so they widen
		// with level; level 5 puts them at ±0.2. They use levelBull even in super mode.
		RaycastHit2D hitLeft = Physics2D.Raycast((mTransform.position + new Vector3(-0.1f - 0.02f * levelBull, 1f, 0f)), mTransform.up, 12.8f, maskCheck);
		RaycastHit2D hitRight = Physics2D.Raycast((mTransform.position + new Vector3(0.1f + 0.02f * levelBull, 1f, 0f)), mTransform.up, 12.8f, maskCheck);
		// Table value for the level, or entry 13 in super mode.
		float damage = dmgLaze[levelBull];
		if (isSuper) {
			damage = dmgLaze[13];
		}
		// Skin 1 adds 70% before the power bonus, so the bonus scales it too. Example: level 3
		// gives 4.8, skin 1 makes it 8.16, and powerPlus 2 adds 20% for 9.792.
		if (player.indexSkin == 1) {
			damage += damage * 0.7f;
		}

		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		var damageTotal = damage + (float)(powerPlus * 10 * damage / 100.0);


		// One collider may carry a boss, an enemy and a stone component at once, and each one
		// found takes the full damage. Boss hits spawn their effect at the ray's hit point; enemy
		// and stone hits spawn theirs at the hit object's position.
		if (hitCenter.collider != null) {
			Player.Instance.SetLevelLaze(hitCenter.point, hitCenter.collider);
			Enemy enemy = hitCenter.collider.gameObject.GetComponent<Enemy>();
			Stone enemyStone = hitCenter.collider.gameObject.GetComponent<Stone>();
			BossController boss = hitCenter.collider.GetComponent<BossController>();
			if (boss != null) {
				boss.hp -= damageTotal;
				PoolManager.Spawn<HitBossEffect>("HitBossEffect", hitCenter.point, Quaternion.Euler(0f, 0f, 0f));
			}
			if (enemy != null) {
				enemy.TakeDamage(damageTotal);
				PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", hitCenter.transform.position, Quaternion.Euler(0f, 0f, 0f));
			}
			if (enemyStone != null) {
				enemyStone.TakeDamage(damageTotal);
				PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", hitCenter.transform.position, Quaternion.Euler(0f, 0f, 0f));
			}
		} else {
			// The left ray is only checked when the centre ray found nothing, and the right ray
			// only when both others missed.
			if (hitLeft.collider != null) {
				player.SetLevelLaze(hitLeft.point, hitLeft.collider);
				Enemy enemy = hitLeft.collider.gameObject.GetComponent<Enemy>();
				Stone enemyStone = hitLeft.collider.gameObject.GetComponent<Stone>();
				BossController boss = hitLeft.collider.gameObject.GetComponent<BossController>();

				if (boss != null) {
					boss.hp -= damageTotal;
					PoolManager.Spawn<HitBossEffect>("HitBossEffect", hitLeft.point, Quaternion.Euler(0f, 0f, 0f));
				}
				if (enemy != null) {
					enemy.TakeDamage(damageTotal);
					PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", hitLeft.transform.position, Quaternion.Euler(0f, 0f, 0f));
				}
				if (enemyStone != null) {
					PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", hitLeft.transform.position, Quaternion.Euler(0f, 0f, 0f));
					enemyStone.TakeDamage(damageTotal);
				}
			} else {
				if (hitRight.collider != null) {
					player.SetLevelLaze(hitRight.point, hitRight.collider);
					if (hitRight.collider != null) {
						Enemy enemy = hitRight.collider.gameObject.GetComponent<Enemy>();
						Stone enemyStone = hitRight.collider.gameObject.GetComponent<Stone>();
						BossController boss = hitRight.collider.GetComponent<BossController>();

						if (boss != null) {
							boss.hp -= damageTotal;
							PoolManager.Spawn<HitBossEffect>("HitBossEffect", hitRight.point, Quaternion.Euler(0f, 0f, 0f));
						}
						if (enemy != null) {
							enemy.TakeDamage(damageTotal);
							PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", hitRight.transform.position, Quaternion.Euler(0f, 0f, 0f));
						}
						if (enemyStone != null) {
							PoolManager.Spawn<HitEnemyEffect>("HitEnemyEffect", hitRight.transform.position, Quaternion.Euler(0f, 0f, 0f));
							enemyStone.TakeDamage(damageTotal);
						}

					}
				} else {
					// With no hit at all, the beam is drawn to y 6.5 at the ship's x, with no
					// collider.
					player.SetLevelLaze(new Vector3(mTransform.position.x, 6.5f, 0), null);
				}
			}
		}
	}

	/// <summary>
	/// Spawns one straight-up bullet from the sprite set of ship entry 5, with an 8% per point
	/// power bonus. box and type go straight to setBull.
	/// </summary>
	private void FireBull6(Vector3 posFire, float dmg, float speed, int img = 11, int box = 6, int type = 1) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		var got = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		dmg = dmg + (float)(powerPlus * 10 * dmg / 100.0 * 0.8f);
		Sprite s = GameDefine.instance.listShipInfo[5].listSkinBulletSprites[0];
		// img picks the sprite: 11 is the skin sprite, 16 is sub sprite 0, 12 and 13 are sub
		// sprite 1, 17 and 18 are sub sprite 2, and 14 is sub sprite 3. Any other code, such as
		// the 23 sent by FireSub8, keeps the skin sprite set above.
		switch (img) {
			case 11:
				s = GameDefine.instance.listShipInfo[5].listSkinBulletSprites[0];
				break;
			case 16:
				s = GameDefine.instance.listShipInfo[5].listSubBulletSprites[0];
				break;
			case 12:
				s = GameDefine.instance.listShipInfo[5].listSubBulletSprites[1];
				break;
			case 13:
				s = GameDefine.instance.listShipInfo[5].listSubBulletSprites[1];
				break;
			case 14:
				s = GameDefine.instance.listShipInfo[5].listSubBulletSprites[3];
				break;
			case 17:
				s = GameDefine.instance.listShipInfo[5].listSubBulletSprites[2];
				break;
			case 18:
				s = GameDefine.instance.listShipInfo[5].listSubBulletSprites[2];
				break;
		}
		if (got != null) {
			got.setBull(s, box, dmg, speed, null, type);
		}
	}

	/// <summary>
	/// Each volley has two side shots 0.52 to each side (sub sprites, box 7, type 0) and one
	/// stronger centre shot. Side damage rises from 0.5 to 4 and centre damage from 1 to 12.
	/// </summary>
	private void FireBull6(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 0.7f;
		Vector3 posFire1 = pos;
		Vector3 posFire2 = pos;
		posFire1.x -= 0.52f;
		posFire2.x += 0.52f;
		switch (level) {
			case 0:
				FireBull6(posFire1, 0.5f, 10f, 16, 7, 0);
				FireBull6(posFire2, 0.5f, 10f, 16, 7, 0);
				FireBull6(pos, 1f, 20f);
				break;
			case 1:
				FireBull6(posFire1, 1f, 10f, 16, 7, 0);
				FireBull6(posFire2, 1f, 10f, 16, 7, 0);
				// The centre shot's type argument climbs with level: 1 at level 0 by default, up
				// to 13 at level 12, then 16 at level 13.
				FireBull6(pos, 2f, 20f, 11, 6, 2);
				break;
			case 2:
				FireBull6(posFire1, 1.5f, 10f, 16, 7, 0);
				FireBull6(posFire2, 1.5f, 10f, 16, 7, 0);
				FireBull6(pos, 3f, 20f, 11, 6, 3);
				break;
			case 3:
				FireBull6(posFire1, 2, 15f, 16, 7, 0);
				FireBull6(posFire2, 2, 15f, 16, 7, 0);
				FireBull6(pos, 4f, 25f, 12, 6, 4);
				break;
			case 4:
				FireBull6(posFire1, 2.5f, 15f, 17, 7, 0);
				FireBull6(posFire2, 2.5f, 15f, 17, 7, 0);
				FireBull6(pos, 5f, 25f, 12, 6, 5);
				break;
			case 5:
				FireBull6(posFire1, 2.5f, 15f, 17, 7, 0);
				FireBull6(posFire2, 2.5f, 15f, 17, 7, 0);
				FireBull6(pos, 6f, 25f, 12, 6, 6);
				break;
			case 6:
				FireBull6(posFire1, 2.5f, 20f, 17, 7, 0);
				FireBull6(posFire2, 2.5f, 20f, 17, 7, 0);
				FireBull6(pos, 7f, 25f, 13, 6, 7);
				break;
			case 7:
				FireBull6(posFire1, 2.5f, 20f, 17, 7, 0);
				FireBull6(posFire2, 2.5f, 20f, 17, 7, 0);
				FireBull6(pos, 7.5f, 25f, 13, 6, 8);
				break;
			case 8:
				FireBull6(posFire1, 2.5f, 20f, 18, 7, 0);
				FireBull6(posFire2, 2.5f, 20f, 18, 7, 0);
				FireBull6(pos, 8, 25f, 13, 6, 9);
				break;
			case 9:
				FireBull6(posFire1, 3, 25f, 18, 7, 0);
				FireBull6(posFire2, 3, 25f, 18, 7, 0);
				FireBull6(pos, 8f, 30f, 14, 6, 10);
				break;
			case 10:
				FireBull6(posFire1, 3, 25f, 18, 7, 0);
				FireBull6(posFire2, 3, 25f, 18, 7, 0);
				FireBull6(pos, 8.5f, 30f, 14, 6, 11);
				break;
			case 11:
				FireBull6(posFire1, 3.5f, 25f, 18, 7, 0);
				FireBull6(posFire2, 3.5f, 25f, 18, 7, 0);
				FireBull6(pos, 8.5f, 30f, 14, 6, 12);
				break;
			case 12:
				FireBull6(posFire1, 3.5f, 30f, 18, 7, 0);
				FireBull6(posFire2, 3.5f, 30f, 18, 7, 0);
				FireBull6(pos, 9, 30f, 14, 6, 13);
				break;
			case 13:
				FireBull6(posFire1, 4, 40f, 18, 7, 0);
				FireBull6(posFire2, 4, 40f, 18, 7, 0);
				FireBull6(pos, 12f, 40f, 14, 6, 16);
				break;
		}
	}

	/// <summary>
	/// Builds the typeBull 6 volley: 1 to 9 centre bullets, each spawned after its own random delay
	/// of up to 0.1 s, plus a pair of side shots whose kind depends on the skin.
	/// </summary>
	private void FireBull7(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 0.8f;
		Vector3 posFire1 = pos;
		// Skin 2 puts the side points 0.6 out and 0.5 down; other skins use 0.5 out and 0.2 down.
		if (player.indexSkin == 2) {
			posFire1.x -= 0.6f;
			posFire1.y += -0.5f;
		} else {
			posFire1.x -= 0.5f;
			posFire1.y -= 0.2f;
		}
		Vector3 posFire2 = pos;
		if (player.indexSkin == 2) {
			posFire2.x += 0.6f;
			posFire2.y += -0.5f;
		} else {
			posFire2.x += 0.5f;
			posFire2.y -= 0.2f;
		}
		switch (level) {
			case 0:
				FireBull7(pos, 1.6f, 30f, Random.Range(0f, 0.1f));
				// Skin 2 fires two straight sub shots. Other skins fire homing rockets sideways at
				// 90 and -90 degrees, with damage rising from 1 to 8 with level. Both kinds only
				// leave during the secCD window, so most volleys have centre bullets only.
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 1, 90, getDirLeft());
					FireAimBull7(posFire2, 1, -90, getDirRight());
				}
				break;
			case 1:
				FireBull7(pos, 1.6f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 1.6f, 30f, Random.Range(0, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 2, 90, getDirLeft());
					FireAimBull7(posFire2, 2, -90, getDirRight());
				}
				break;
			case 2:
				FireBull7(pos, 1.5f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 1.5f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 1.5f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 3, 90, getDirLeft());
					FireAimBull7(posFire2, 3, -90, getDirRight());
				}
				break;
			case 3:
				FireBull7(pos, 1.5f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 1.5f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 1.5f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 1.5f, 30f, Random.Range(0, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 4, 90f, getDirLeft());
					FireAimBull7(posFire2, 4, -90f, getDirRight());
				}
				break;
			case 4:
				FireBull7(pos, 2.25f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.25f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.25f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.25f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 5, 90, getDirLeft());
					FireAimBull7(posFire2, 5, -90, getDirRight());
				}
				break;
			case 5:
				FireBull7(pos, 2.2f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.2f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.2f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.2f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.2f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 6, 90f, getDirLeft());
					FireAimBull7(posFire2, 6, -90f, getDirRight());
				}
				break;
			case 6:
				FireBull7(pos, 2.5f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.5f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.5f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.5f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.5f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 6, 90f, getDirLeft());
					FireAimBull7(posFire2, 6, -90f, getDirRight());
				}
				break;
			case 7:
				FireBull7(pos, 2.3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.3f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 6, 90f, getDirLeft());
					FireAimBull7(posFire2, 6, -90f, getDirRight());
				}
				break;
			case 8:
				FireBull7(pos, 2.7f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.7f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.7f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.7f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.7f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.7f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 6, 90f, getDirLeft());
					FireAimBull7(posFire2, 6, -90f, getDirRight());
				}
				break;
			case 9:
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 6, 90f, getDirLeft());
					FireAimBull7(posFire2, 6, -90f, getDirRight());
				}
				break;
			case 10:
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.6f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 6, 90f, getDirLeft());
					FireAimBull7(posFire2, 6, -90f, getDirRight());
				}
				break;
			case 11:
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 2.8f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 7, 90f, getDirLeft());
					FireAimBull7(posFire2, 7, -90f, getDirRight());
				}
				break;
			case 12:
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0f, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 8, 90f, getDirLeft());
					FireAimBull7(posFire2, 8, -90f, getDirRight());
				}
				break;
			case 13:
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				FireBull7(pos, 3f, 30f, Random.Range(0, 0.1f));
				if (player.indexSkin == 2) {
					FireTwoSubBullet7(posFire1, posFire2, level);
				} else {
					FireAimBull7(posFire1, 8, 90f, getDirLeft());
					FireAimBull7(posFire2, 8, -90f, getDirRight());
				}
				break;
		}
	}

	/// <summary>
	/// Fires one straight sub shot from each side point with base damage 1 and speed 30; the level
	/// does not change them.
	/// </summary>
	private void FireTwoSubBullet7(Vector3 posFireMiniL, Vector3 posFireMiniR, int level) {
		FireSubBull7Skill(posFireMiniL, 1f, 30f);
		FireSubBull7Skill(posFireMiniR, 1f, 30f);
	}

	/// <summary>
	/// Sub shot for the skin-2 side of typeBull 6, skipped outside the secCD window. Damage gets an
	/// 8% per point power bonus.
	/// </summary>
	private void FireSubBull7Skill(Vector3 posFire, float damage, float speed = 10f)
	{
		if (secCD > 0) return;
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		damage = damage + (float)(powerPlus * 10 * damage / 100.0 * 0.8f);
		// Skin 1 multiplies by 1.5 and then by 0.5, a net factor of 0.75; damage 1 with no power
		// bonus becomes 0.75.
		if (player.indexSkin == 1)
		{
			damage += damage * 0.5f;
			damage *= 0.5f;
		}
		Sprite spriteBulModel;
		spriteBulModel = GameDefine.instance.listShipInfo[6].listSubBulletSprites[0];

		var bulletBull = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, 0)));
		bulletBull.setBull(spriteBulModel, 0, damage, speed);
	}

	/// <summary>
	/// Delays the spawn through a coroutine. posFire is captured now, so the bullet appears where
	/// the ship was at call time even if it moved during the delay.
	/// </summary>
	private void FireBull7(Vector3 posFire, float dmg, float speed, float timedelay, int type = 7) {
		StartCoroutine(Shooting7(posFire, dmg, speed, timedelay, type));
	}

	/// <summary>
	/// After the delay, spawns one bullet with a random tilt of -10 to 10 degrees and the skin's
	/// sprite from ship entry 6. dmg reaches setBull without the power bonus the other routines
	/// add, and a run stopped by Death never spawns.
	/// </summary>
	private IEnumerator Shooting7(Vector3 posFire, float dmg, float speed, float timeDelay, int type) {
		yield return new WaitForSeconds(timeDelay);
		Sprite s = GameDefine.instance.listShipInfo[6].listSkinBulletSprites[player.indexSkin];
		var got = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, UnityEngine.Random.Range(-10f, 10f))));

		if (got != null) {
			got.setBull(s, 0, dmg, speed, null, type);
		}
	}

	/// <summary>
	/// Homing rocket for the side points of typeBull 6. It gets an 8% per point power bonus, and
	/// skin 2 then adds 50%. The rocket is set up with speed 10 and the values 21 and 15 for
	/// setBulletRocket.
	/// </summary>
	private void FireAimBull7(Vector3 posFire, float damage, float rot, Transform dir, float speed = 10f) {
		if (secCD > 0) return;
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		damage = damage + (float)(powerPlus * 10 * damage / 100.0 * 0.8f);
		int idSkin = player.indexSkin;
		if (idSkin == 2) {
			damage += damage * 0.5f;
		}
		BulletController b = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0, 0, rot)));
		if (b != null) {
			Sprite s = GameDefine.instance.listShipInfo[6].listSubBulletSprites[0];
			b.setBulletRocket(s, damage, 10f, dir, 21, 15);
		}
	}

	/// <summary>
	/// Main bullet of typeBull 7: spawned without rotation, with an 8% per point power bonus and
	/// the skin's sprite from ship entry 7, then passed to setBull with box 8 and type 30.
	/// </summary>
	private void FireBull8(Vector3 posFire, float dmg, float speed) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		int idLv = levelBull;
		if (super) {
			idLv = 13;
		}
		var got = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.identity);
		dmg = dmg + (float)(powerPlus * 10 * dmg / 100.0 * 0.8f);
		var idSkin = player.indexSkin;
		Sprite s = GameDefine.instance.listShipInfo[7].listSkinBulletSprites[idSkin];
		
		if (got != null) {
			got.setBull(s, 8, dmg, speed, null, 30);
		}
	}

	private void FireBull8(int level) {
		// Reactivates the SHIP8 shield on every volley; while that shield is up, Death returns
		// early.
		player.ActiveShield(Player.ShieldType.SHIP8);

		// Main bullets grow from 1 at level 0 to 7 at level 13, in a chevron whose outer bullets
		// sit 0.15 lower per step out. Speed rises from 20 to 60.
		Vector3 pos = mTransform.position + new Vector3(0, 1f, 0);
		switch (level) {
			case 0:
				FireBull8(pos, 1.9f, 20f);
				FireSub8(level);
				break;
			case 1:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 1.9f, 25f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 1.9f, 25f);
				FireSub8(level);
				break;
			case 2:
				FireBull8(pos, 1.5f, 25f);
				FireBull8(pos + new Vector3(0.1f, -0.15f, 0), 1.5f, 25f);
				FireBull8(pos + new Vector3(-0.1f, -0.15f, 0), 2.0f, 25f);
				FireSub8(level);
				break;
			case 3:
				FireBull8(pos, 2.5f, 30f);
				FireBull8(pos + new Vector3(0.1f, -0.15f, 0), 2.5f, 30f);
				FireBull8(pos + new Vector3(-0.1f, -0.15f, 0), 2.5f, 30f);
				FireSub8(level);
				break;
			case 4:
				FireBull8(pos, 3, 30f);
				FireBull8(pos + new Vector3(0.1f, -0.15f, 0), 4f, 30f);
				FireBull8(pos + new Vector3(-0.1f, -0.15f, 0), 3f, 30f);
				FireSub8(level);
				break;
			case 5:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 3, 35f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 3, 35f);
				FireBull8(pos + new Vector3(0.15f, -0.15f, 0), 3, 35f);
				FireBull8(pos + new Vector3(-0.15f, -0.15f, 0), 3, 35f);
				FireSub8(level);
				break;
			case 6:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 3.5f, 35f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 3.5f, 35f);
				FireBull8(pos + new Vector3(0.15f, -0.15f, 0), 3.5f, 35f);
				FireBull8(pos + new Vector3(-0.15f, -0.15f, 0), 3.5f, 35f);
				FireSub8(level);
				break;
			case 7:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 4f, 35f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 4f, 35f);
				FireBull8(pos + new Vector3(0.15f, -0.15f, 0), 4f, 35f);
				FireBull8(pos + new Vector3(-0.15f, -0.15f, 0), 4f, 35f);
				FireSub8(level);
				break;
			case 8:
				FireBull8(pos, 4, 40f);
				FireBull8(pos + new Vector3(0.1f, -0.15f, 0), 4f, 40f);
				FireBull8(pos + new Vector3(-0.1f, -0.15f, 0), 4f, 40f);
				FireBull8(pos + new Vector3(0.2f, -0.3f, 0), 4f, 40f);
				FireBull8(pos + new Vector3(-0.2f, -0.3f, 0), 2f, 40f);
				FireSub8(level);
				break;
			case 9:
				FireBull8(pos, 3.5f, 40f);
				FireBull8(pos + new Vector3(0.1f, -0.15f, 0), 4, 40f);
				FireBull8(pos + new Vector3(-0.1f, -0.15f, 0), 4f, 40f);
				FireBull8(pos + new Vector3(0.2f, -0.3f, 0), 4, 40f);
				FireBull8(pos + new Vector3(-0.2f, -0.3f, 0), 4f, 40f);
				FireSub8(level);
				break;
			case 10:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 3f, 45f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 3f, 45f);
				FireBull8(pos + new Vector3(0.15f, -0.15f, 0), 3f, 45f);
				FireBull8(pos + new Vector3(-0.15f, -0.15f, 0), 3f, 45f);
				FireBull8(pos + new Vector3(0.25f, -0.3f, 0), 3.4f, 45f);
				FireBull8(pos + new Vector3(-0.25f, -0.3f, 0), 3.4f, 45f);
				FireSub8(level);
				break;
			case 11:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 3f, 45f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 3f, 45f);
				FireBull8(pos + new Vector3(0.15f, -0.15f, 0), 3f, 45f);
				FireBull8(pos + new Vector3(-0.15f, -0.15f, 0), 3f, 45f);
				FireBull8(pos + new Vector3(0.25f, -0.3f, 0), 3f, 45f);
				FireBull8(pos + new Vector3(-0.25f, -0.3f, 0), 4, 45f);
				FireSub8(level);
				break;
			case 12:
				FireBull8(pos + new Vector3(0.05f, 0, 0), 3.5f, 45f);
				FireBull8(pos + new Vector3(-0.05f, 0, 0), 3.5f, 45f);
				FireBull8(pos + new Vector3(0.15f, -0.15f, 0), 3.5f, 45f);
				FireBull8(pos + new Vector3(-0.15f, -0.15f, 0), 3.5f, 45f);
				FireBull8(pos + new Vector3(0.25f, -0.3f, 0), 4f, 45f);
				FireBull8(pos + new Vector3(-0.25f, -0.3f, 0), 4f, 45f);
				FireSub8(level);
				break;
			case 13:
				FireBull8(pos, 4f, 60f);
				FireBull8(pos + new Vector3(0.1f, -0.15f, 0), 4f, 60f);
				FireBull8(pos + new Vector3(-0.1f, -0.15f, 0), 4f, 60f);
				FireBull8(pos + new Vector3(0.2f, -0.3f, 0), 4f, 60f);
				FireBull8(pos + new Vector3(-0.2f, -0.3f, 0), 5f, 60f);
				FireBull8(pos + new Vector3(0.3f, -0.45f, 0), 5f, 60f);
				FireBull8(pos + new Vector3(-0.3f, -0.45f, 0), 5f, 60f);
				FireSub8(level);
				break;
		}
	}

	/// <summary>
	/// Adds two side shots through FireBull6, with damage level + 1, at most once per cooldown;
	/// checkFire blocks repeats until EndSub runs.
	/// </summary>
	private void FireSub8(int level) {
		if (checkFire) {
			return;
		}
		Vector3 pos = mTransform.position;
		pos.y += 0.7f;
		Vector3 posFire1 = pos;
		Vector3 posFire2 = pos;
		posFire1.x -= 0.38f;
		posFire1.y -= 0.2f;
		posFire2.x += 0.38f;
		posFire2.y -= 0.2f;
		// The right shot is fired before the left. Both use img 23 (which falls back to the skin
		// sprite), box 8 and type 30.
		FireBull6(posFire2, level + 1, 30f, 23, 8, 30);
		FireBull6(posFire1, level + 1, 30f, 23, 8, 30);
		checkFire = true;
		// The cooldown shrinks 0.05 s per level: level 0 waits 0.8 s and level 13 waits 0.15 s.
		Invoke("EndSub", 0.8f - level * 0.05f);
	}

	/// <summary>
	/// Invoked by name from FireSub8, so renaming it breaks the Invoke string and checkFire would
	/// stay set.
	/// </summary>
	private void EndSub() {
		checkFire = false;
	}

	/// <summary>
	/// Each typeBull 8 volley fires the piercing beam every time. The four rockets, the small-shot
	/// spread and the shield bomb each wait on their own timer or latch.
	/// </summary>
	private void FireBull9(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 0.7f;
		FireBull9Main(level);
		FireSubAimBull9(pos);
		FireSubBullet9(pos, level);
		FireSheildBomb();
	}

	private void FireBull9Main(int level) {
		Vector3 pos = mTransform.position;
		pos.y += 0.7f;
		int type = 8;
		// Type code is 8 below level 5, 10 for levels 5 to 9 and 11 above 9.
		if (level >= 5) {
			type = 10;
		}
		if (level > 9) {
			type = 11;
		}
		// The enemy part is scaled by 0.55. Level 6 gives 17.05 plus 11.33 * 0.55 = 6.23, about
		// 23.28 per hit before the power bonus.
		FireBull9Main(pos, bullet9MainDamage[level], bullet9MainDamageForEnemy[level] * 0.55f, 15f, 41, type, 35);
	}

	/// <summary>
	/// Fires a spread once secSubBulet9 exceeds the level's interval, then resets the timer. Even
	/// indexes aim left and odd ones right. The int Random.Range excludes its upper bound, so
	/// angles are -45 to -1 or 0 to 44 and speeds are 15 to 19.
	/// </summary>
	private void FireSubBullet9(Vector3 posFire, int level) {
		if (secSubBulet9 > bullet9SubDuration[level]) {
			for (int index = 0; index < maxSubBullet[level]; index++) {
				FireBull9Rotate(posFire, index % 2 == 0 ? UnityEngine.Random.Range(-45, 0) : UnityEngine.Random.Range(0, 45), 1f, UnityEngine.Random.Range(15, 20));
			}
			secSubBulet9 = 0f;
		}
	}

	/// <summary>
	/// Damages every collider on a 12.8-unit ray starting 0.5 above the ship, not only the first
	/// one. Each takes dmg + dmgPerEnemy after an 8% per point power bonus on both parts.
	/// </summary>
	private void FireBull9Main(Vector3 posFire, float dmg, float dmgPerEnemy, float speed, int img = 41, int box = 7, int type = 35) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		dmg = dmg + (float)(powerPlus * 10 * dmg / 100.0 * 0.8f);
		dmgPerEnemy = dmgPerEnemy + (float)(powerPlus * 10 * dmgPerEnemy / 100.0 * 0.8f);
		RaycastHit2D[] hits = Physics2D.RaycastAll((mTransform.position + Vector3.up / 2), mTransform.up, 12.8f, maskCheck);
		for (int index = 0; index < hits.Length; index++) {
			Enemy enemy = hits[index].collider.GetComponent<Enemy>();
			if (enemy != null) {
				// Enemy, stone and boss components on the same collider are all damaged; only boss
				// hits spawn an effect.
				enemy.TakeDamage(dmg + dmgPerEnemy);
			}
			Stone enemyStone = hits[index].collider.GetComponent<Stone>();
			if (enemyStone != null) {
				enemyStone.TakeDamage(dmg + dmgPerEnemy);
			}
			BossController boss = hits[index].collider.GetComponent<BossController>();
			if (boss != null) {
				boss.hp -= dmg + dmgPerEnemy;
				PoolManager.Spawn<HitBossEffect>("HitBossEffect", hits[index].point, Quaternion.Euler(0f, 0f, 0f));
			}
		}
	}

	/// <summary>
	/// Small straight shot for typeBull 8, with a full 10% per point power bonus and sub sprite 0
	/// of ship entry 8.
	/// </summary>
	private void FireBull9Rotate(Vector3 posFire, float rot, float dmg = 1f, float speed = 14f) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		Sprite s = GameDefine.instance.listShipInfo[8].listSubBulletSprites[0];
		var got = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(new Vector3(0f, 0f, rot)));
		if (got != null) {
			got.setBull(s, 0, dmg + (float)(dmg * 10 * powerPlus / 100.0), speed);
		}
	}

	/// <summary>
	/// Homing rocket for typeBull 8, with an 8% per point power bonus and sub sprite 1 of ship
	/// entry 8. It is set up with speed 10 and the values 30 and 5 for setBulletRocket.
	/// </summary>
	private void FireAimBull9(Vector3 posFire, float damage, float rot, Transform dir) {
		int powerPlus = shipSaveInfo.power.GetValue() - 10;
		var got = PoolManager.Spawn<BulletController>("BulletController", posFire, Quaternion.Euler(0f, 0f, rot));
		if (got != null) {
			damage = damage + (float)(powerPlus * 10 * damage / 100.0 * 0.8f);
			Sprite s = GameDefine.instance.listShipInfo[8].listSubBulletSprites[1];
			got.setBulletRocket(s, damage, 10f, dir, 30, 5f);
		}
	}

	/// <summary>
	/// Allows one shield bomb at a time. The latch is set here and cleared only at the end of
	/// IFireShieldBomb, so later calls return early during the wait.
	/// </summary>
	private void FireSheildBomb() {
		if (isFireSheildStart)
			return;
		isFireSheildStart = true;
		if (bull9FireShieldCoroutine != null) {
			StopCoroutine(bull9FireShieldCoroutine);
		}

		bull9FireShieldCoroutine = StartCoroutine(IFireShieldBomb());
	}

	private IEnumerator IFireShieldBomb() {
		// Waits one frame before spawning; the bomb then starts at the ship's position at that
		// moment, with speed 4.
		yield return null;
        var shield = PoolManager.Spawn<BullShield9>("BullShield9", transform.position, Quaternion.Euler(0f, 0f, 0));
		shield.speed = 4f;
		// delayBeforeFireShield counts scaled time, so slow motion lengthens the gap between
		// bombs.
		yield return new WaitForSeconds(delayBeforeFireShield);
		isFireSheildStart = false;
	}

	/// <summary>
	/// Fires four homing rockets once secSubAimBulet9 passes the levelBull interval. Two start 1
	/// unit left and right at ±30 degrees and two start 1 unit lower at ±120 degrees; the left ones
	/// seek getDirLeft targets and the right ones getDirRight. It indexes by levelBull, so super
	/// mode does not change these rockets.
	/// </summary>
	private void FireSubAimBull9(Vector3 posFire) {
		if (secSubAimBulet9 > bullet9SubArmDuration[levelBull]) {
			Vector3 posUpperLeft = posFire;
			posUpperLeft.x = posUpperLeft.x - 1;
			posUpperLeft.y = posUpperLeft.y;
			Vector3 posUpperRight = posFire;
			posUpperRight.x = posUpperRight.x + 1;
			posUpperRight.y = posUpperRight.y;
			FireAimBull9(posUpperLeft, bullet9RocketDamage[levelBull], 30, getDirLeft());
			FireAimBull9(posUpperRight, bullet9RocketDamage[levelBull], -30f, getDirRight());
			Vector3 posLowerLeft = posFire;
			posLowerLeft.x -= 1;
			posLowerLeft.y -= 1;
			Vector3 posLowerRight = posFire;
			posLowerRight.x += 1;
			posLowerRight.y -= 1;
			FireAimBull9(posLowerLeft, bullet9RocketDamage[levelBull], 120, getDirLeft());
			FireAimBull9(posLowerRight, bullet9RocketDamage[levelBull], -120, getDirRight());
			secSubAimBulet9 = 0;
		}
	}
}
