/*
 * Loads level data for a fixed level and wave, then after a one-second delay spawns each enemy of
 * that wave from a prefab once its own start delay has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    public GameObject enemyPrefap;
    int level = 26;
    int wave = 1;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.EnemyDataDict = new Dictionary<int, Dictionary<int, List<EnemyObject>>>();
        GameManager.LoadBossInfo();
        LoadGameData.LoadLevelDefineData();
        int maxWave = LoadGameData.LoadData(level);
        Debug.Log("max wave la : " + maxWave);
        Invoke("CreateEnemy", 1);
    }

    void CreateEnemy()
    {
        // Sorting by start delay orders the coroutines, but each still waits its own delay, so
        // spawn timing comes from delayTimeStart rather than list order.
        GameManager.EnemyDataDict[level][wave].Sort(delegate (EnemyObject x, EnemyObject y)
        {
            return x.delayTimeStart.CompareTo(y.delayTimeStart);
        });
        int maxCount = GameManager.EnemyDataDict[level][wave].Count;
        for (int i = 0; i < maxCount; i++)
        {
            EnemyObject eObj = (GameManager.EnemyDataDict[level])[wave][i];
            StartCoroutine(SpawEnemy(eObj, eObj.delayTimeStart, 1));
        }
    }

    IEnumerator SpawEnemy(EnemyObject eObj, float time, float timeMoveLoop)
    {
        yield return new WaitForSeconds(time);
        GameObject eGo = Instantiate(enemyPrefap, new Vector3(10, 10, 0), Quaternion.Euler(0, 0, 0));
        Enemy eScript = eGo.GetComponent<Enemy>();
        // Each spawned enemy starts with firing turned off before Fly is called.
        eObj.isFire = false;
        eScript.eObj = eObj;
        eScript.Fly();
    }
}
