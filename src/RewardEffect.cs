/*
 * Animates a pooled reward sprite: it pops in scale, flies along a sideways arc to its matching
 * top-bar icon, then hands itself back through PoolManager. SetReward sets the sprite and start
 * position and begins the sequence, and GrowUp chains into MoveToTargetCoroutine. All timing uses
 * unscaled time, so the effect still plays while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class RewardEffect : MonoBehaviour
{
    private Transform mTransform;

    private SpriteRenderer render;

    private float alpha;

    private void OnEnable()
    {
        alpha = 0;
    }
    /// <summary>
    /// Caches the transform and renderer that SetReward and both coroutines use.
    /// </summary>
    private void Awake()
    {
        mTransform = transform;
        render = GetComponent<SpriteRenderer>();
    }

    public void SetReward(Vector3 startPos, Sprite spr)
    {
        render.sprite = spr;
        mTransform.position = startPos;
        MoveToTarget();
    }

    public void MoveToTarget()
    {
        StartCoroutine(GrowUp());
    }

    /// <summary>
    /// Runs three stages: scale 1 to 2 in about 0.2 s, a dip to 1.7 in about 0.1 s, then back to 2
    /// in about 0.1 s.
    /// </summary>
    IEnumerator GrowUp()
    {
        float progress = 0;

        Vector3 start = new Vector3(1, 1, 1);
        Vector3 end = new Vector3(2, 2, 1);
        Vector3 bounce = new Vector3(1.7f, 1.7f, 1);

        while (progress < 1)
        {
            progress += (Time.unscaledDeltaTime) * 5;
            mTransform.localScale = Vector3.Lerp(start, end, progress);
            yield return null;
        }
        progress = 0;
        while (progress < 1)
        {
            progress += (Time.unscaledDeltaTime) * 10;
            mTransform.localScale = Vector3.Lerp(end, bounce, progress);
            yield return null;
        }
        progress = 0;
        while (progress < 1)
        {
            progress += Time.unscaledDeltaTime * 10;
            mTransform.localScale = Vector3.Lerp(bounce, end, progress);
            yield return null;
        }
        StartCoroutine(MoveToTargetCoroutine());
    }

    IEnumerator MoveToTargetCoroutine()
    {
        float progress = 0;
        Vector3 start = transform.position;
        // The back button is the target for any sprite other than the coin or crystal.
        Vector3 end = TopBarControl.instance.bBack.transform.position;
        if(render.sprite == GameDefine.instance.sprCoin)
        {
            end = TopBarControl.instance.iCoinIcon.transform.position;
        }
        if (render.sprite == GameDefine.instance.sprCrystal)
        {
            end = TopBarControl.instance.iCrystalIcon.transform.position;
        }
        float arcOffset = Random.Range(1f, 4f);
        // speed is a per-frame step fixed for the whole flight, drawn between one and two times
        // the current frame's delta. The flight therefore lasts a set number of frames, about 30
        // to 60 at 60 fps.
        float speed = Random.Range(Time.unscaledDeltaTime, Time.unscaledDeltaTime * 2);
        Vector3 smallVec = new Vector3(1, 1, 1);
        Vector3 bigVec = new Vector3(2, 2, 1);
        // progress can overshoot 1 on the last step; Lerp clamps it, and Clamp01 keeps the sine
        // arc at zero there, so the icon lands exactly on end.
        while (progress < 1)
        {
            progress += speed;

            Vector3 pos = Vector3.Lerp(start, end, progress);

            // Coins arc one way and everything else the other, by up to arcOffset world units at
            // mid-flight.
            if (render.sprite == GameDefine.instance.sprCoin)
            {
                pos.x += arcOffset * Mathf.Sin(Mathf.Clamp01(progress) * Mathf.PI);
            }
            else
            {
                pos.x -= arcOffset * Mathf.Sin(Mathf.Clamp01(progress) * Mathf.PI);
            }
            mTransform.position = pos;
            // Shrinks from the pop-in size of 2 back to 1 over the flight.
            mTransform.localScale = Vector3.Lerp(bigVec, smallVec, progress);
            yield return null;
        }

        // Returns the object to the pool once it has landed.
        PoolManager.Clear(this);
    }
}
