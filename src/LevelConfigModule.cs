/*
 * Plain serializable record of one round's settings: spawn timing, speed, shot randomness, spawn
 * position, and boss count and health.
 */
using UnityEngine;


[System.Serializable]
public class LevelConfigModule
{
    public int dataLevel;//cau hinh trong LevelDefine.cs
    public int dataRound;
    public float delayTime;
    public float speed;
    public float randomTimeShot;
    public Vector3 posSpawn;
    public bool checkKt;
    public int bossCount;
    public int bossHp;
}
