/*
 * Moves a boss with DOTween. After a 2 second delay it eases onto the start point that Awake takes
 * from GameDefine, then loops forever, with each tween's OnComplete starting the next one. With
 * NewBossMove set, each leg flies to a random waypoint. Otherwise a regular boss sweeps along X
 * between startPoint.x + coutMove and startPoint.x - coutMove, and a miniboss traces a 1-unit
 * square from where it arrived.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BossMove : MonoBehaviour {
	public Transform startPoint;

	public float speed;

	/// <summary>
	/// Half-width of the horizontal sweep: with start x 0 and coutMove 2, the boss swings between x
	/// 2 and x -2.
	/// </summary>
	public float coutMove;

	private float x1;

	private float x2;

	public bool miniboss;

	public bool NewBossMove;

	public List<Transform> listtranform = new List<Transform>();

	/// <summary>
	/// Waypoint positions are copied once in Awake, so moving the waypoint transforms later does
	/// not change the path.
	/// </summary>
	private List<Vector3> listvector = new List<Vector3>();

	private float after_x;

	private float after_y;

	public int CountPoint;

	public int BeforePoint;

	public int CurrrentPoint;

	private Transform mTransform;

	private void Awake() {
		this.CountPoint = this.listtranform.Count;
		for (int i = 0; i < this.CountPoint; i++) {
			this.listvector.Add(this.listtranform[i].position);
		}
		this.mTransform = base.transform;
		this.startPoint = GameDefine.instance.bossStartPoint;
	}

	private void Start() {
		// Zero falls back to 3; speed is used as the duration in seconds of the entry tween, not
		// as a velocity.
		if (this.speed == 0f) {
			this.speed = 3f;
		}
		if (!this.NewBossMove) {
			this.x1 = this.startPoint.position.x + this.coutMove;
			this.x2 = this.startPoint.position.x - this.coutMove;
			this.mTransform.DOMove(this.startPoint.position, this.speed, false).SetDelay(2f).SetEase(Ease.OutQuint).OnComplete(new TweenCallback(this.Move)).SetUpdate(false);
			return;
		}
		this.mTransform.DOMove(this.startPoint.position, this.speed, false).SetDelay(2f).SetEase(Ease.OutQuint).OnComplete(new TweenCallback(this.NewMove)).SetUpdate(false);
	}

	/// <summary>
	/// Picks a random waypoint other than the last one; with a single waypoint it stays on that
	/// one.
	/// </summary>
	private void NewMove() {
		do {
			this.CurrrentPoint = UnityEngine.Random.Range(0, this.CountPoint);
		} while (this.CurrrentPoint == this.BeforePoint && this.CountPoint > 1);
		this.BeforePoint = this.CurrrentPoint;
		this.mTransform.DOMove(this.listvector[this.CurrrentPoint], 2f, false).SetEase(Ease.OutCubic).OnComplete(new TweenCallback(this.NewMove)).SetUpdate(false);
	}

	private void Move() {
		if (this.miniboss) {
			// The arrival point is stored at the start of each square, and move2_4 returns to it
			// before calling Move again.
			this.after_x = this.mTransform.position.x;
			this.after_y = this.mTransform.position.y;
			this.move2_1();
			return;
		}
		// The first leg only goes to x1 in 3 seconds, which covers half the distance of the
		// 6-second full sweeps that Move2 and Move3 then alternate.
		this.mTransform.DOMoveX(this.x1, 3f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.Move2)).SetUpdate(false);
	}

	private void Move2() {
		this.mTransform.DOMoveX(this.x2, 6f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.Move3)).SetUpdate(false);
	}

	private void Move3() {
		this.mTransform.DOMoveX(this.x1, 6f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.Move2)).SetUpdate(false);
	}

	private void move2_1() {
		this.mTransform.DOMoveX(this.after_x + 1f, 1.5f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.move2_2)).SetUpdate(false);
	}

	private void move2_2() {
		this.mTransform.DOMoveY(this.after_y + 1f, 1.5f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.move2_3)).SetUpdate(false);
	}

	private void move2_3() {
		this.mTransform.DOMoveX(this.after_x, 1.5f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.move2_4)).SetUpdate(false);
	}

	private void move2_4() {
		this.mTransform.DOMoveY(this.after_y, 1.5f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.Move)).SetUpdate(false);
	}
}
