/*
 * Player bullet reused through PoolManager. Each shot calls one set method, which resets damage,
 * sprite, speed, gravity and trail, then either gives the Rigidbody2D a straight velocity or
 * starts a steering coroutine. MoveDir2 turns toward a target each frame, MoveDir curves a rocket
 * onto one, and Update pools the bullet once it leaves x (-10, 10), y (-6.5, 7.5). Destroy2 stops
 * coroutines and invokes, clears the trail and zeroes velocity, so a reused bullet starts with no
 * leftover motion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletController : MonoBehaviour
{
	public bool isRocket;

	public const int NIGHT_MARE = 31;

	public float dmg;

	public float dmgPerEnemy;

	public float dmgPercentagePerBoss;

	public float dmgPercentagePerEnemy;

	public float speed;

	private Vector3 localPosition;

	private bool isMove;

	public Sprite[] imageBull;

	public Collider2D[] coll;

	private int typeBull;

	private float sec;

	private float y;

	private float x;

	public ParticleSystem effect;

	private Transform mTransform;

	public SpriteRenderer mSpriteRenderer;

	private Rigidbody2D mRigidbody2D;

	private bool hasEffect;

	private BoxCollider2D bullet9Box;

	public TrailRenderer trail;

	public Transform RefTransform {
		get {
			return this.mTransform;
		}
	}

	public int GetTypeBullet()
	{
		return this.typeBull;
	}

	private void Awake()
	{
		this.trail.enabled = false;
		this.mTransform = base.transform;
		this.mSpriteRenderer = base.GetComponent<SpriteRenderer>();
		this.mRigidbody2D = base.GetComponent<Rigidbody2D>();
	}

	private void OnEnable()
	{
		// Clearing on enable stops a reused bullet from drawing a trail line from its previous
		// position.
		this.trail.Clear();
	}

	/// <summary>
	/// With player skin 2 and player bullet type 6, damage rises by half (10 becomes 15); type 20
	/// then takes sub bullet sprite 1 of ship 6 and other types take sprite 0. Without that
	/// pairing, type 20 uses sprite 0 and other types keep their sprite.
	/// </summary>
	public void setBullet(float dmg, float sp, Transform dir = null, int type = 20, float dirMaxDelta = 15f)
	{
		this.isRocket = false;
		this.typeBull = type;
		this.dmg = dmg;
		bool isSkin2Type6 = false;
		if (Player.Instance.indexSkin == 2 && PlayerController.Instance.typeBull == 6) {
			this.dmg += this.dmg * 0.5f;
			isSkin2Type6 = true;
		}
		if (type == 20) {
			Sprite bulletSprite = isSkin2Type6 ? GameDefine.instance.listShipInfo[6].listSubBulletSprites[1] : GameDefine.instance.listShipInfo[6].listSubBulletSprites[0];
			if (this.mSpriteRenderer == null) {
				this.mSpriteRenderer = base.GetComponent<SpriteRenderer>();
			}
			if (this.mSpriteRenderer != null && bulletSprite != null) {
				this.mSpriteRenderer.sprite = bulletSprite;
			}
		}
		else if (isSkin2Type6) {
			Sprite bulletSprite = GameDefine.instance.listShipInfo[6].listSubBulletSprites[0];
			if (this.mSpriteRenderer == null) {
				this.mSpriteRenderer = base.GetComponent<SpriteRenderer>();
			}
			if (this.mSpriteRenderer != null && bulletSprite != null) {
				this.mSpriteRenderer.sprite = bulletSprite;
			}
		}

		this.speed = sp;
		// A pooled bullet last fired as type 30 or 31 keeps its negative gravity otherwise.
		this.mRigidbody2D.gravityScale = 0f;
		if (dir != null)
		{
			this.trail.enabled = true;
			// The turn step is dirMaxDelta plus 15, so 30 degrees per frame by default; MoveDir2
			// uses full speed, twice the straight-shot velocity below.
			base.StartCoroutine(this.MoveDir2(dir, dirMaxDelta + 15f));
			return;
		}
		this.trail.enabled = false;
		this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.5f;
	}

	/// <summary>
	/// Types 30 and 31 launch at 0.3 of speed with gravity scaled by -5 and -0.05 and never home.
	/// Other types home only on a target at or below y 6.5; otherwise they fly straight at half
	/// speed, with the trail on only if showTrail is set.
	/// </summary>
	public void setBull(int ShipId, int ShipSkin, int box, float damage, float sp, Transform dir = null, int type = 0, int levelBullet = 0, float dmgPercentagePerBoss = 0f, float dmgPercentagePerEnemy = 0f, float damagePerEnemy = 0f, bool showTrail = false)
	{
		this.isRocket = false;
		this.dmgPercentagePerBoss = dmgPercentagePerBoss;
		this.dmgPercentagePerEnemy = dmgPercentagePerEnemy;
		if (this.mSpriteRenderer == null)
		{
			this.mSpriteRenderer = base.GetComponent<SpriteRenderer>();
		}
		if (this.mSpriteRenderer != null)
		{
			Sprite sprite = GameDefine.instance.listShipInfo[ShipId].listSkinBulletSprites[ShipSkin];
			if (sprite != null)
			{
				this.mSpriteRenderer.sprite = sprite;
			}
		}
		this.dmg = damage;
		this.dmgPerEnemy = damagePerEnemy;
		this.speed = sp;
		this.typeBull = type;
		if (type == 30)
		{
			this.mRigidbody2D.gravityScale = -5f;
			this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.3f;
		}
		else if (type == 31)
		{
			this.mRigidbody2D.gravityScale = -0.05f;
			this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.3f;
		}
		else
		{
			this.mRigidbody2D.gravityScale = 0f;
			if (dir != null && dir.position.y <= 6.5f)
			{
				this.trail.enabled = true;
				base.StartCoroutine(this.MoveDir2(dir, 15f));
			}
			else
			{
				if (!showTrail)
				{
					this.trail.enabled = false;
				}
				else
				{
					this.trail.enabled = true;
				}
				this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.5f;
			}
		}
	}

	/// <summary>
	/// Same flow as the ship overload, but the sprite is passed in, and a null sprite leaves the
	/// current one.
	/// </summary>
	public void setBull(Sprite spr, int box, float damage, float sp, Transform dir = null, int type = 0, int levelBullet = 0, float dmgPercentagePerBoss = 0f, float dmgPercentagePerEnemy = 0f, float damagePerEnemy = 0f, bool showTrail = false)
	{
		this.isRocket = false;
		this.dmgPercentagePerBoss = dmgPercentagePerBoss;
		this.dmgPercentagePerEnemy = dmgPercentagePerEnemy;
		if (this.mSpriteRenderer == null)
		{
			this.mSpriteRenderer = base.GetComponent<SpriteRenderer>();
		}
		if (this.mSpriteRenderer != null && spr != null)
		{
			this.mSpriteRenderer.sprite = spr;
		}
		this.dmg = damage;
		this.dmgPerEnemy = damagePerEnemy;
		this.speed = sp;
		this.typeBull = type;
		if (type == 30)
		{
			this.mRigidbody2D.gravityScale = -5f;
			this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.3f;
		}
		else if (type == 31)
		{
			this.mRigidbody2D.gravityScale = -0.05f;
			this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.3f;
		}
		else
		{
			this.mRigidbody2D.gravityScale = 0f;
			if (dir != null && dir.position.y <= 6.5f)
			{
				this.trail.enabled = true;
				base.StartCoroutine(this.MoveDir2(dir, 15f));
			}
			else
			{
				if (!showTrail)
				{
					this.trail.enabled = false;
				}
				else
				{
					this.trail.enabled = true;
				}
				this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.5f;
			}
		}
	}

	public void setBulletRocket(Sprite spr, float dmg, float sp, Transform dir = null, int type = 30, float dirMaxDelta = 15f)
	{
		this.isRocket = true;
		this.typeBull = type;
		this.dmg = dmg;
		// Each CardDamage level saved in PlayerPrefs adds a twentieth: 20 damage at level 3
		// becomes 23.
		this.dmg += this.dmg / 20f * PlayerPrefs.GetInt("CardDamage", 0);
		if (spr != null && this.mSpriteRenderer != null)
		{
			this.mSpriteRenderer.sprite = spr;
		}
		this.speed = sp;
		if (dir != null)
		{
			this.trail.enabled = true;
			base.StartCoroutine(this.MoveDir(dir, dirMaxDelta));
			return;
		}
		this.trail.enabled = false;
		this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.5f;
	}

	/// <summary>
	/// Loops until Destroy2 stops it. Each frame it turns the z angle at most dirMaxDelta degrees
	/// toward the target and sets full-speed velocity along up. If the target is missing or
	/// inactive, the bullet snaps to z 0 and keeps flying.
	/// </summary>
	private IEnumerator MoveDir2(Transform dir, float dirMaxDelta = 15f)
	{
		for (;;)
		{
			if (dir != null && dir.gameObject.activeSelf)
			{
				float zangle = this.GetZangleFromTwoPosition(this.mTransform, dir);
				// From 350 toward 20 with a step of 30, MoveTowardsAngle goes the short way across
				// 0 and lands on 20.
				float turnedZ = Mathf.MoveTowardsAngle(this.mTransform.eulerAngles.z, zangle, dirMaxDelta);
				this.mTransform.eulerAngles = new Vector3(0f, 0f, turnedZ);
			}
			else
			{
				this.mTransform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed;
			yield return null;
		}
	}

	/// <summary>
	/// Reaches the target in half a second, as percent grows by 2 per second. Each frame the
	/// position lerps toward the target's current position, plus a sine bulge of ranDir on x and
	/// minus ranDir on y that peaks at percent 0.5, and the rocket is turned to face the target. If
	/// the target vanishes or leaves x (-10, 10), y (-6.5, 6.5), the rocket flies straight at 1.5
	/// times speed; at percent 1 it is pooled.
	/// </summary>
	private IEnumerator MoveDir(Transform _dir, float dirMaxDelta)
	{
		float percent = 0f;
		Vector3 startPos = base.transform.position;
		Vector3 endPos = _dir.position;
		float ranDir = UnityEngine.Random.Range(-1f, 1f);
		while (percent < 1f)
		{
			percent += Time.deltaTime * 2f;
			if (_dir == null || _dir.position.y >= 6.5f || _dir.position.x < -10f || _dir.position.x > 10f || _dir.position.y <= -6.5f)
			{
				this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 1.5f;
				yield break;
			}
			Vector3 pos = Vector3.Lerp(startPos, _dir.position, percent);
			pos.x += ranDir * Mathf.Sin(Mathf.Clamp01(percent) * Mathf.PI);
			pos.y -= ranDir * Mathf.Sin(Mathf.Clamp01(percent) * Mathf.PI);
			base.transform.position = new Vector3(pos.x, pos.y, 0f);
			Vector2 toTarget = _dir.position - base.transform.position;
			float angle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
			base.transform.rotation = Quaternion.Euler(0f, 0f, angle - 90f);
			yield return null;
		}
		this.Destroy2(true);
	}

	/// <summary>
	/// Atan2(dx, dy) is the clockwise angle from +y; after wrapping to 0..360 it is negated because
	/// z rotation runs counterclockwise. A target directly to the right gives 90, so the result is
	/// -90. Either transform being null gives 0.
	/// </summary>
	public float GetZangleFromTwoPosition(Transform fromTrans, Transform toTrans)
	{
		if (fromTrans == null || toTrans == null)
		{
			return 0f;
		}
		return -this.Get360Angle(Mathf.Atan2(toTrans.position.x - fromTrans.position.x, toTrans.position.y - fromTrans.position.y) * Mathf.Rad2Deg);
	}

	/// <summary>
	/// -30 becomes 330 and 370 becomes 10; exactly 360 is kept.
	/// </summary>
	public float Get360Angle(float angle)
	{
		while (angle < 0f)
		{
			angle += 360f;
		}
		while (360f < angle)
		{
			angle -= 360f;
		}
		return angle;
	}

	private void LookRotationObj()
	{
	}

	private void Update()
	{
		this.y = this.mTransform.position.y;
		this.x = this.mTransform.position.x;
		if (this.y > -6.5 && this.y < 7.5 && this.x < 10.0 && this.x > -10.0)
		{
			return;
		}
		this.Destroy2(true);
	}

	private void OnDisable()
	{
	}

	private void Stop()
	{
		if (!this.isMove) {
			return;
		}
		this.isMove = false;
		this.mRigidbody2D.velocity = Vector2.zero;
	}

	private void Move()
	{
		if (this.isMove) {
			return;
		}
		this.isMove = true;
		this.mRigidbody2D.velocity = this.mTransform.up.normalized * this.speed * 0.5f;
	}

	/// <summary>
	/// Coroutines stop first so a steering loop cannot set velocity again after it is zeroed.
	/// </summary>
	public void Destroy2(bool auto = false)
	{
		base.StopAllCoroutines();
		base.CancelInvoke();
		this.trail.Clear();
		this.trail.enabled = false;
		this.mRigidbody2D.velocity = Vector2.zero;
		PoolManager.Clear<BulletController>(this);
	}
}
