using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Falling pickup: types 0..8 change the ship, 9 raises the bullet level, 10 is super power.
/// Pooled by PoolManager and returned there when taken or below the screen.
/// </summary>
public class BonusController : MonoBehaviour
{
    public int type;
    public float speed = 2f;

    public void SetType(int type)
    {
        this.type = type;
        GetComponent<SpriteRenderer>().sprite = GameDefine.instance.listBonusSprites[type];
    }

    public void SuperPower()
    {
        SetType(10);
    }

    void Update()
    {
        transform.position = transform.position + Vector3.down * speed * Time.deltaTime;
        if (transform.position.y < -7f)
        {
            PoolManager.Clear(this);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.CompareTag("Player"))
        {
            return;
        }
        if (type <= 8)
        {
            Player.Instance.ChangePlayer(type);
        }
        else if (type == 9)
        {
            Player.Instance.LevelBullUp(1);
        }
        else
        {
            Player.Instance.SuperPower();
        }
        PoolManager.Clear(this);
    }

    /// <summary>
    /// -1 within minDropBonusDuration seconds of the last drop or when nothing fits; otherwise
    /// another unlocked ship, or 9 while the bullet level is below its limit.
    /// </summary>
    public static int GetRandomType(int typeBull, int levelBull, float minDropBonusDuration)
    {
        if (Time.realtimeSinceStartup - GameplayControl.instance.lastSpawnShipTime < minDropBonusDuration)
        {
            return -1;
        }
        List<int> ships = GetUnlockedShips();
        List<int> candidateTypes = new List<int>();
        for (int i = 0; i < ships.Count; i++)
        {
            if (ships[i] != 0 && i != typeBull)
            {
                candidateTypes.Add(i);
            }
        }
        if (levelBull < PlayerController.Instance.maxPower)
        {
            candidateTypes.Add(9);
        }
        if (candidateTypes.Count == 0)
        {
            return -1;
        }
        return candidateTypes[Random.Range(0, candidateTypes.Count)];
    }

    /// <summary>
    /// One entry per ship id 0..8: 1 when any of its skins is unlocked, else 0.
    /// </summary>
    public static List<int> GetUnlockedShips()
    {
        List<int> unlocked = new List<int>(new int[9]);
        foreach (var info in GameManager.dataSave.listShipSaveInfo)
        {
            int id = info.id.GetValue();
            if (id < unlocked.Count && info.isUnlocked.GetValue() == 1)
            {
                unlocked[id] = 1;
            }
        }
        return unlocked;
    }
}
