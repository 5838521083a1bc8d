/*
 * Pooled shield projectile that flies along its up axis at half the given speed and cancels boss
 * bullets it touches. It returns to the pool once it leaves x (-10, 10), y (-6.5, 6.5).
 */
using UnityEngine;

public class BullShield9 : MonoBehaviour {
	private float sec;

	private float x;

	private float y;

	private Transform mTransform;

	public Rigidbody2D rig;

	/// <summary>
	/// Write-only: assigning speed launches the shield immediately through Move.
	/// </summary>
	public float speed {
		set {
			this.Move(value);
		}
	}

	private void Awake() {
		this.mTransform = base.transform;
		this.rig = base.GetComponent<Rigidbody2D>();
	}

	public void Move(float _speed) {
		this.rig.velocity = this.mTransform.up.normalized * _speed * 0.5f;
	}

	private void Update() {
		if (this.sec == 1f) {
			base.Invoke("Destroy", 0.27f);
			this.sec = 0f;
		}
		this.y = this.mTransform.position.y;
		this.x = this.mTransform.position.x;
		if (this.y > -6.5 && this.y < 6.5 && this.x < 10.0 && this.x > -10.0) {
			return;
		}
		this.Destroy2();
	}

	private void OnTriggerEnter2D(Collider2D c) {
		if (c.CompareTag("BossBull")) {
			c.GetComponent<BossBullet>().Destroy2(false);
		}
	}

	private void Destroy2() {
		this.rig.velocity = Vector2.zero;
		PoolManager.Clear<BullShield9>(this);
	}
}
