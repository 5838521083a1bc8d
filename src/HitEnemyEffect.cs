/*
 * Two-frame hit flash: each enable shows sprite i1, switches to i2 after 0.05 seconds, and returns
 * to the pool at 0.1 seconds.
 */
using UnityEngine;

public class HitEnemyEffect : MonoBehaviour
{
	public Sprite i1;

	public Sprite i2;

	private SpriteRenderer render;

	private void Awake()
	{
		this.render = base.GetComponent<SpriteRenderer>();
	}

	private void OnEnable()
	{
		if (this.render != null)
		{
			this.render.sprite = this.i1;
		}
		base.Invoke("Clear", 0.1f);
		base.Invoke("ChangeSprite", 0.05f);
	}

	private void ChangeSprite()
	{
		this.render.sprite = this.i2;
	}

	public void Clear()
	{
		PoolManager.Clear<HitEnemyEffect>(this);
	}
}
