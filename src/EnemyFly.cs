/*
 * Moves one enemy with DOTween along its configured path and then into its follow-up behaviours.
 * StartFly copies an EnemyObject's settings into startFly. startFly cancels earlier tweens and
 * invokes, places the enemy on the first path point and starts Move. When the path completes,
 * EndMove arms whichever follow-ups apply: chasing the player, timed jumps, or jumping when hit.
 * Each jump returns to its start point, and EndMoveLocal re-arms the timers.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class EnemyFly : MonoBehaviour
{
    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver;
    public float durationMove;
    public bool hitTofly;
    public float durationHit;
    public bool jumpToChar;
    public float delayJump;
    public bool moveToChar;
    public float durationMoveToChar;
    public bool newType;
    public float delayTimeStart;
    public float flyEndless;
    public float delayFlyEndless;
    private bool checkStun = false;
    private bool startCheckStun = false;
    private Vector3 localPos;
    private Transform mTransform;
    private bool checkHit = false;
    private Collider2D col;
    private EnemyObject eObj;
    private  Rigidbody2D rig;
    PathType pathType;
    public bool isMoving = false;
    private void Awake()
    {
        mTransform = transform;
        rig = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Both flyEndless and timedelayFlyEndless are given ene.flyEndless here.
    /// </summary>
    public void StartFly(EnemyObject ene)
    {
        eObj = ene;
        startFly(ene.paths, ene.loopPath, ene.isCuver, ene.durationMove,
            ene.hitTofly, ene.durationHit, ene.jumpToChar, ene.delayJump, ene.moveToChar,
            ene.durationMoveToChar, ene.newType, delayTimeStart: ene.delayTimeStart,
            flyEndless: ene.flyEndless,
            timedelayFlyEndless: ene.flyEndless);
    }


    public void startFly(Vector3[] paths, bool loopPath, bool isCuver, float durationMove,
        bool hitTofly, float durationHit, bool jumpToChar,
        float delayJump, bool moveToChar, float durationMoveToChar, bool newType, float delayTimeStart, float flyEndless = 0, float timedelayFlyEndless = 5f)
    {
        // Killing tweens and invokes first matters for pooled enemies, whose old path, chase or
        // jump would otherwise keep running into the new life.
        mTransform.DOKill();
        CancelInvoke();
        checkHit = false;
        // The CancelStun a previous life may have had pending is gone with CancelInvoke.
        checkStun = false;
        this.paths = paths;
        this.delayTimeStart = delayTimeStart;
        this.loopPath = loopPath;
        this.isCuver = isCuver;
        this.durationMove = durationMove;
        this.hitTofly = hitTofly;
        this.durationHit = durationHit;
        this.jumpToChar = jumpToChar;
        this.delayJump = delayJump;
        this.moveToChar = moveToChar;
        this.durationMoveToChar = durationMoveToChar;
        this.newType = newType;
        this.flyEndless = flyEndless;
        this.delayFlyEndless = timedelayFlyEndless;
        startCheckStun = false;
        // paths needs at least one point; the enemy is placed on it before moving.
        mTransform.position = paths[0];
        Move();

        if (eObj.typeEnemy == 10)
        {
            // Type 10 starts swaying after durationMove plus delayTimeStart.
            Invoke("pMoveLoop", durationMove + delayTimeStart);
        }
    }
    public void MoveLoop(float time)
    {
    }
    /// <summary>
    /// Sways around the current x: the first tween moves to the left edge in half the duration,
    /// then a linear yoyo runs between the two edges. For type 10 at x 0 with a duration of 6, that
    /// is 3 seconds to -2.5, then 6 seconds for each swing between -2.5 and 2.5.
    /// </summary>
    void pMoveLoop()
    {
        float duration = 2;
        float x1 = mTransform.position.x - .5f;
        float x2 = mTransform.position.x + .5f;
        if (eObj.typeEnemy == 10)
        {
            x1 = mTransform.position.x - 2.5f;
            x2 = mTransform.position.x + 2.5f;
            duration = UnityEngine.Random.Range(5f, 7f);
        }
        var v1 = new Vector3(x1, mTransform.position.y, 0);
        var v2 = new Vector3(x2, mTransform.position.y, 0);
        mTransform.DOMoveX(x1, duration / 2).SetUpdate(false).OnComplete(() =>
        {
            mTransform.DOMoveX(x2, duration).SetUpdate(false).SetLoops(9999, LoopType.Yoyo).SetEase(Ease.Linear);
        });
    }
    void Move()
    {
        isMoving = true;
        pathType = PathType.Linear;

        // CatmullRom curves smoothly through the path points; otherwise the enemy follows straight
        // segments.
        if (isCuver == true)
        {
            pathType = PathType.CatmullRom;
        }

        // A looping path runs 1000 times before EndMove is called.
        if (loopPath == true)
            mTransform.DOPath(paths, durationMove, pathType).SetEase(Ease.Linear)
            .SetLoops(1000).OnComplete(EndMove).SetUpdate(false);
        else
            mTransform.DOPath(paths, durationMove, pathType).SetEase(Ease.Linear)
                .OnComplete(EndMove).SetUpdate(false);
    }
    private void EndMove()
    {
        isMoving = false;
        // A two-point path with the same x at both ends removes the enemy with no effect when it
        // finishes.
        if (paths.Length == 2 && paths[0].x == paths[1].x)
        {
            GetComponent<Enemy>().Destroy2(false);
        }
        startCheckStun = true;
        if (moveToChar)
        {

            MoveToChar();
        }
        if (hitTofly)
        {
            checkHit = true;
        }
        if (jumpToChar)
        {
            Invoke("Jump", delayJump);
        }
        // After the path, the endless jump waits flyEndless plus 1 second; after later jumps,
        // EndMoveLocal waits flyEndless alone.
        if (flyEndless > 0)
        {
            Invoke("Jump", flyEndless + 1);
        }
    }

    /// <summary>
    /// Chases without end: each leg's OnComplete calls this again, aiming at the player's position
    /// at that moment. Each leg's duration is randomised by up to 1 second either way. With no
    /// player it retries after 3 seconds.
    /// </summary>
    void MoveToChar()
    {
        isMoving = true;
        PlayerController pc = PlayerController.Instance;
        if (pc != null)
        {
            if (newType == false)
                mTransform.DOMove(pc.transform.position, durationMoveToChar + UnityEngine.Random.Range(-1f, 1f)).SetUpdate(false).SetEase(Ease.Linear).OnComplete(MoveToChar);
            else
            {
                // newType aims 3 above the player, and a target over 6.4 is pulled down to 6.2.
                // For example, a player at y 4 gives 7, so the target becomes 6.2. The target x
                // gets up to 0.8 of jitter.
                Vector3 v = pc.transform.position;
                v.y = v.y + 3;
                if (v.y > 6.4f)
                {
                    v.y = 6.2f;
                }
                v.x = v.x + UnityEngine.Random.Range(-0.8f, 0.8f);
                mTransform.DOMove(v, durationMoveToChar + UnityEngine.Random.Range(-1f, 1f)).SetUpdate(false).SetEase(Ease.InOutQuad).OnComplete(MoveToChar);
            }
        }
        else
        {
            Invoke("MoveToChar", 3);
        }
    }
    public void Jump()
    {
        isMoving = true;
        // The local start point is stored so EndJump can bring the enemy back to it.
        localPos = mTransform.localPosition;
        PlayerController pc = PlayerController.Instance;
        // With no player, no jump starts and isMoving stays true. The jump power is the enemy's y
        // plus 1. The duration is durationHit, lengthened by the CardSnowEnemy setting and
        // shortened by difficulty. For example, durationHit 2, setting 0 and difficulty 1 give 2 -
        // 0.3 x 2 = 1.4 seconds, and a setting of 3 adds 0.6.
        if (pc != null)

            mTransform.DOJump(pc.transform.position, mTransform.position.y + 1, 1, (durationHit * PlayerPrefs.GetInt("CardSnowEnemy", 0) / 10f) + (durationHit - ((GameManager.difficultLevelCampaign * 2) + 1) / 10f * durationHit)).SetUpdate(false).SetEase(Ease.OutSine).OnComplete(EndJump);
    }
    public void StopMove()
    {
        mTransform.DOPause();
    }
    /// <summary>
    /// A second stun while one is running is ignored, so the first delay decides when movement
    /// resumes.
    /// </summary>
    public void Stun(float delay)
    {
        if (checkStun == true)
        {
            return;
        }
        mTransform.DOPause();
        checkStun = true;
        Invoke("CancelStun", delay);
    }
    public void CancelStun()
    {
        mTransform.DOPlay();
        checkStun = false;
    }
    /// <summary>
    /// Returns to the stored point over 1 second before re-arming.
    /// </summary>
    void EndJump()
    {
        mTransform.DOLocalMove(localPos, 1f).SetUpdate(false).OnComplete(EndMoveLocal);
    }
    void EndMoveLocal()
    {
        isMoving = false;

        if (jumpToChar)
        {
            Invoke("Jump", delayJump);
        }
        if (hitTofly)
        {
            checkHit = true;
        }
        if (flyEndless > 0)
        {
            Invoke("Jump", flyEndless);
        }
    }
    /// <summary>
    /// Jumps only when hitting is armed, then disarms until the jump returns and EndMoveLocal arms
    /// it again.
    /// </summary>
    public void TakeDmg()
    {
        if (checkHit == true)
        {
            Jump();
            checkHit = false;
        }
    }
    private void OnDisable()
    {
        StopMove();
        DG.Tweening.DOTween.Kill(false);
        CancelInvoke();
    }
}
