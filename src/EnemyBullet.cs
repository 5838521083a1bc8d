/*
 * Pooled enemy bullet that moves down its own axis at speed units per second and returns to the
 * pool once its local position leaves x (-8, 8), y (-14, 14). Touching a Shield pools it. Touching
 * the Player kills the player during PLAYING unless the player bullet type is 8; in every other
 * case the bullet is pooled.
 */
using System;
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
	public Sprite[] sprites;

	public float speed;

	private Transform mTransform;

	private float x;

	private float y;

	private SpriteRenderer render;

	private Rigidbody2D rig;

	private void Awake()
	{
		this.rig = base.GetComponent<Rigidbody2D>();
		this.mTransform = base.transform;
		this.render = base.GetComponent<SpriteRenderer>();
	}

	public void Move(float speed)
	{
		// Picks one of sprites at random; movement depends only on the speed field read in Update.
		base.GetComponent<SpriteRenderer>().sprite = this.sprites[UnityEngine.Random.Range(0, this.sprites.Length)];
	}

	public void Update()
	{
		// Translate defaults to local space, so the bullet travels along its own rotated down
		// direction.
		this.mTransform.Translate(Vector3.down * Time.deltaTime * this.speed);
		this.y = this.mTransform.localPosition.y;
		this.x = this.mTransform.localPosition.x;
		if (this.speed == 0f)
		{
			if (this.y > -14 && this.y < 14 && this.x > -8 && this.x < 8)
			{
				return;
			}
		}
		else if (this.y > -14 && this.y < 14 && this.x > -8 && this.x < 8)
		{
			return;
		}
		this.HitFlore();
	}

	private void OnDisable()
	{
	}

	private void OnTriggerEnter2D(Collider2D c)
	{
		if (c.CompareTag("Shield"))
		{
			this.HitFlore();
		}
		if (c.CompareTag("Player"))
		{
			PlayerController playerController = GameplayControl.instance.playerController;
			// Player bullet type 8 makes the player immune; outside PLAYING the bullet is just
			// removed.
			if (playerController != null && playerController.typeBull != 8)
			{
				if (GameManager.gameState == GameState.PLAYING)
				{
					playerController.Death();
					return;
				}
			}
			this.HitFlore();
		}
	}

	public void HitFlore()
	{
		PoolManager.Clear<EnemyBullet>(this);
	}

	private void Des()
	{
	}
}
