/*
 * Moves pooled enemy bullets along one of several patterns and returns them to the pool when they
 * leave the play area or finish. Awake caches the sprite renderer, rigidbody and transform. A
 * setup call (SetBullet, SetSinBullet, SetMoveToPlayer or SetHoming) then either sets a fixed
 * velocity or starts a coroutine that rewrites velocity or position every frame. Update checks the
 * position against a fixed rectangle each frame. Destroy2 stops coroutines and invokes, zeroes
 * velocity and hands the bullet to PoolManager. SinMovement and SetHoming read the speed field
 * that SetBullet last wrote.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BossBullet : MonoBehaviour
{
	public Rigidbody2D mRigidbody2D;

    public Transform mTransform;
    float sec;
    int bossId;
	float x;
	float y;
	float speed;

	public SpriteRenderer render;
    private void Awake() {
		render = GetComponent<SpriteRenderer>();
		mRigidbody2D = GetComponent<Rigidbody2D>();
	    mTransform = transform;
    }

    public void SetBullet(int bossId, float _speed = 1, float angle = 0, bool haveTarget = false, bool rotateMove = false, float rotInc = 1, bool isBounce = false){
        // Difficulty adds 2 per level above 1: with _speed 1 at difficulty 3, speed is 1 + 6 - 2 =
        // 5. The applied velocity is always half of this value.
        speed = _speed + 2 * GameManager.difficultLevelCampaign - 2;
        this.bossId = bossId;
        if(haveTarget == false){
            // Without a target the bullet travels along its negative local up axis at speed/2.
            mRigidbody2D.velocity = mTransform.up.normalized * (-speed*(1f/2));
        }else{
            mRigidbody2D.velocity = (Player.Instance.transform.position - mTransform.position).normalized * (speed*(1f/2));
            Vector3 velocity = mRigidbody2D.velocity;
            // Atan2 gives the heading in degrees from +x. Adding 90 turns the sprite so its local
            // down axis points along the velocity, the same facing as the untargeted case.
            var targetAngle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg + 90;
            this.transform.rotation = Quaternion.AngleAxis(targetAngle, Vector3.forward);
        }
        if(rotateMove){
            StartCoroutine(RotateMove(speed, rotInc, isBounce));
        }
    }
    public void SetSinBullet(){
        mRigidbody2D.velocity = new Vector2(0,0);
        StartCoroutine(SinMovement());
    }
    public void SetMoveToPlayer(){
        StartCoroutine(MoveToPlayer());
    }
    IEnumerator MoveToPlayer(){
        // The bullet chases the player at a fixed 3 units per second for 4 seconds of game time,
        // then pools itself.
        float totalSecond = 4;
        float currentSecond = 0;
        while(currentSecond < totalSecond){
            currentSecond += Time.deltaTime;
            // The direction is recomputed every frame, so the path bends to follow the moving
            // player.
            Vector2 norDir = (Player.Instance.transform.position - mTransform.position).normalized;
            mRigidbody2D.velocity = norDir * 3;
            yield return null;
        }
        Destroy2(false);
    }
	public void SetHoming () {
		// This uses +up, so the bullet flies toward its sprite's up axis at half the stored speed.
		mRigidbody2D.velocity = mTransform.up.normalized * (speed*(1f/2));
		
	}
    IEnumerator RotateMove(float _speed, float rotInc = 1, bool isBounce = false){
        float totalSecond = 0;
        int bounceCount = 0;
        int dirBounce;
        // The loop ends after 4 seconds or once the object is deactivated.
        while(gameObject.activeInHierarchy && totalSecond < 4){
            totalSecond += Time.deltaTime;
            if(isBounce){
                // With isBounce, bounceCount follows the rounded elapsed time: 0 for the first
                // half second, 1 until 1.5 s, 2 until 2.5 s, and so on. Without it the count stays
                // 0.
                int roundedSecond = Mathf.RoundToInt(totalSecond);
                if(roundedSecond > bounceCount){
                    bounceCount = roundedSecond;
                }
            }
            // Odd counts move the bullet along up. Even counts move it along -up and add rotInc to
            // the angular velocity each frame, so the spin keeps growing during those phases.
            dirBounce = bounceCount % 2 != 0 ? 1 : -1;
            if(dirBounce == -1){
                mRigidbody2D.angularVelocity += rotInc;
            }
            // Velocity follows the current rotation, so the spin curves the path.
            mRigidbody2D.velocity = mTransform.up.normalized * (dirBounce*_speed*(1f/2));
            yield return null;
        }
        Destroy2();
    }
    IEnumerator SinMovement(){
        // The horizontal center is captured once, and the bullet sways one unit to either side of
        // it.
        float currentX = transform.position.x;
        Debug.Log("SinMovement");
        Vector3 lastpos  = transform.position; 
        float totalTime = 0;
        while(gameObject.activeInHierarchy){
            // The phase advances 10 radians per second, a full sway about every 0.63 s.
            totalTime += Time.deltaTime * 10f;
            //新しい座標を求める math.sin()メソッドは,値を正弦にします.値は同様にする単位.

            Vector3 temp = mTransform.position;
            temp.x = currentX + Mathf.Sin(totalTime);
			temp.y -= speed * Time.deltaTime/2f;
            mTransform.position = temp;
            yield return null;
            
            // This runs after the frame yield. Only movement over 0.2 units since the last turn
            // rotates the bullet, so tiny steps do not jitter its facing.
            Vector2 dir = transform.position - lastpos;
            float dis = Vector3.Distance(transform.position, lastpos);
            if(dis > 0.2f){
                // This uses the same +90 offset as SetBullet, and the tween lasts four frame
                // durations.
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;
                transform.DORotateQuaternion(Quaternion.Euler(0, 0, angle), Time.deltaTime*4);
                lastpos = transform.position; 
            }
        }
    }
    public float GetZangleFromTwoPosition(Transform fromTrans, Transform toTrans){
        if(fromTrans == null || toTrans == null)return 0;
        // Passing (dx, dy) to Atan2 gives the clockwise angle from +y. It is wrapped into 0..360
        // and then negated into a z rotation. For a target directly to the right, this gives
        // Atan2(1,0) = 90 and returns -90. If either transform is null, it returns 0.
        return -Get360Angle(Mathf.Atan2(toTrans.position.x - fromTrans.position.x, toTrans.position.y - fromTrans.position.y) * Mathf.Rad2Deg);
    }
    // 0~360°の範囲を超えたものを丸い込む関数
    public float Get360Angle(float angle)
    {
        // Whole turns are added or removed in loops, so -30 becomes 330, 725 becomes 5, and
        // exactly 360 is returned unchanged.
        while (angle < 0)
        {
            angle += 360;
        }

        while (360 < angle)
        {
            angle -= 360;
        }

        return angle;
    }
    private void Update() {
		 y = mTransform.position.y;
		 x = mTransform.position.x;
		// The bullet lives only inside x in (-8, 8) and y in (-8.5, 18.5). Anything outside that
		// range is pooled.
		if(y > -8.5f && y < 18.5f && x < 8f && x > -8f) return;
        Destroy2(true);
    }

	public void Destroy2(bool auto = false){
        // Coroutines stop first, so a running pattern cannot write velocity after the bullet is
        // pooled.
        StopAllCoroutines();
        CancelInvoke();
		mRigidbody2D.velocity = Vector2.zero;
        PoolManager.Clear<BossBullet>(this);
	}

    public static float CalculateAngle(Vector3 from, Vector3 to)
    {
        // FromToRotation from up gives the counterclockwise z angle, and subtracting it from 360
        // gives the clockwise angle. For example, a direction of +x yields z 270, so the result is
        // 90.
        return 360f - Quaternion.FromToRotation(Vector3.up, to - from).eulerAngles.z;
    }
}
