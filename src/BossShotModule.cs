/*
 * Serializable settings for one boss shot pattern, editable in the Inspector; wayRot is 7 unless
 * set there.
 */
using System;
using UnityEngine;

[Serializable]
public class BossShotModule
{
	public Sprite bulletSpr;
	public BossShotType shotType;
	public float delayStartShot;
	public float delayShot;
	public int wayCount;
	public int bulletCount;
	public int bulletInWayCount;
	public int bulletSpeed;
	public int multiCount;
	public float wayRot = 7f;
	public bool isHoming;
}
