/*
 * Plain data records for one rock and one enemy of a wave, filled from JSON by the wave loaders
 * and held in the level caches. Both Clone methods make shallow copies: a cloned rock shares
 * nothing with its source, while a cloned enemy still shares its paths array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class StoneObject
{
    public float x;
    public float y;
    public float hp;
    public bool isDrop;
    public int percentDrop;
    public int point;
    public float speed;
    public Vector3 posSpawn;
    public float delayTime;

    public int type = 0;

    public StoneObject()
    {
        posSpawn = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Every field is a value type, including the Vector3, so the copy can be edited without
    /// touching the original.
    /// </summary>
    public StoneObject Clone()
    {
        return (StoneObject)MemberwiseClone();
    }

    void ToJson()
    {
    }
}

#region Enemy
public class EnemyObject
{
    public int hp;
    public bool dropBonus;
    public int percentBonus;
    public int pointForDie;
    public bool boss;
    public float speedBullet;
    public float delayStartFire;
    public bool isFire;
    public bool isLoop;
    public float timeLoop;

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

    public int typeEnemy;

    public float flyEndless;

    public EnemyObject()
    {

    }

    /// <summary>
    /// The copy and the original point to the same paths array, so changing a point through one
    /// shows in the other, while a new hp stays separate.
    /// </summary>
    public EnemyObject Clone()
    {
        return (EnemyObject)MemberwiseClone();
    }
    /// <summary>
    /// Sets only combat and reward values, and always turns dropBonus on whatever the arguments
    /// are.
    /// </summary>
    public void SetInfo(int hp, int percentDrop, int point, float delayFireStart, float speedBullet, bool isFire, bool isLoop, float timeLoop, int type)
    {
        this.hp = hp;
        dropBonus = true;
        percentBonus = percentDrop;
        pointForDie = point;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        delayStartFire = delayFireStart;
        typeEnemy = type;
    }
    /// <summary>
    /// Only stores the movement settings on this record; flyEndless is 0 when omitted.
    /// </summary>
    public void StartFly(Vector3[] paths
        , bool loopPath
        , bool isCuver
        , float durationMove
        , bool hitTofly
        , float durationHit
        , bool jumpToChar
        , float delayJump
        , bool moveToChar
        , float durationMoveToChar
        , bool newType
        , float delayTimeStart
        , float flyEndless = 0f)
    {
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
    }
}
#endregion
