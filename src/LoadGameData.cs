/*
 * Loads level waves from JSON resources into GameManager's two-level caches, keyed by level and
 * then wave, and reads achievement rows from a tab-separated text asset. A wave can come from one
 * of three sources: enemy stats with a matching Paths file, a rock wave file, or a level config
 * that names another level and round and reuses that data. The wave loaders signal a missing or
 * unreadable file by throwing, and the counting methods catch this to try the next source or to
 * stop counting. Each wave loader returns early when the level and wave are already cached, so it
 * never adds a duplicate key. The enemy loader works through the scene instance's fields, so Awake
 * must have run first.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;

public class LoadGameData : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the static loaders read and write the scratch fields below through it, so a
    /// live LoadGameData must be in the scene.
    /// </summary>
    public static LoadGameData instance;
    /// <summary>
    /// Scratch state for LoadEnemyData: the parsed stats and Paths arrays of the wave being read,
    /// overwritten on each call.
    /// </summary>
    JsonData statsData, pathsData;

    string nameData;
    int numEnemy;
    JsonData enemyStats, enemyPath;
    TextAsset textAsset;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Replacing both caches here drops any waves loaded before this component woke, so later
        // lookups start from empty dictionaries.
        GameManager.EnemyDataDict = new Dictionary<int, Dictionary<int, List<EnemyObject>>>();
        GameManager.StoneDataDict = new Dictionary<int, Dictionary<int, List<StoneObject>>>();
    }
    void Start()
    {
        WindowManager.OpenWindow(GameWindow.GW_MENU);
        // LoadAchievementData writes into GameManager.dataSave.listAchievement, so that save data
        // must already exist when Start runs.
        LoadAchievementData();
    }
    /// <summary>
    /// Counts a level's consecutive waves and caches each one as it goes. For each wave from 1 to
    /// 14 it tries enemy data, then a level config, and tries rock data only when the config itself
    /// fails to load. It stops at the first wave that none of them provides: if waves 1 to 4 load
    /// and wave 5 has no file in any folder, it returns 4.
    /// </summary>
    public static int LoadData(int level)
    {
        for (int i = 1; i < 15; i++)
        {
            try
            {
                LoadEnemyData(level, i);
            }
            catch
            {
                try
                {
                    // A config whose source wave cannot be loaded ends the count like a missing
                    // wave.
                    if (!LoadConfig(level, i))
                    {
                        return i - 1;
                    }
                }
                catch
                {
                    try
                    {
                        LoadStoneData(level, i);
                    }
                    catch
                    {
                        Debug.Log("Level " + level + " co so wave la : " + (i - 1));
                        return i - 1;
                    }
                }
            }
        }
        // Reaching here means waves 1 to 14 all loaded.
        return 14;

    }

    /// <summary>
    /// Uses the same source order as LoadData for a single wave. It returns true once enemy data
    /// loads or a config resolves, and false from a config whose source fails. Rock data is tried
    /// only when the config throws.
    /// </summary>
    public static bool LoadWave(int level, int tempWave)
    {
        try
        {
            LoadEnemyData(level, tempWave);
            return true;
        }
        catch
        {
            try
            {
                return LoadConfig(level, tempWave);
            }
            catch
            {
                try
                {
                    LoadStoneData(level, tempWave);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Counts waves like LoadData but tries rock data before the config, and it looks one wave
    /// ahead. When wave i has neither enemy nor rock data but wave i+1 has either, wave i is passed
    /// over and counting continues. It stops with i - 1 only when wave i+1 also has nothing and the
    /// config for wave i returns false or throws.
    /// </summary>
    public static int LoadData2(int level)
    {
        for (int i = 1; i < 15; i++)
        {
            try
            {
                LoadEnemyData(level, i);
            }
            catch (Exception)
            {
                try
                {
                    LoadStoneData(level, i);
                }
                catch
                {
                    try
                    {
                        LoadEnemyData(level, i + 1);
                    }
                    catch
                    {
                        try
                        {
                            LoadStoneData(level, i + 1);
                        }
                        catch
                        {
                            try
                            {
                                if (!LoadConfig(level, i))
                                {
                                    return i - 1;
                                }
                            }
                            catch
                            {
                                return i - 1;
                            }
                        }
                    }
                }
            }
        }
        return 15;

    }

    /// <summary>
    /// Resolves a wave through a LevelConfig file whose dataLevel and dataRound name the wave it
    /// reuses, and stores that data under this level and wave. It returns true if either cache
    /// already holds the entry, or once the source loads as enemies or as rocks, and false if
    /// neither loads. A missing config throws out of this method, because that load sits outside
    /// the try blocks.
    /// </summary>
    public static bool LoadConfig(int level, int wave)
    {
        if (GameManager.StoneDataDict.ContainsKey(level))
        {
            if (GameManager.StoneDataDict[level].ContainsKey(wave))
            {
                return true;
            }
        }
        if (GameManager.EnemyDataDict.ContainsKey(level))
        {
            if (GameManager.EnemyDataDict[level].ContainsKey(wave))
            {
                return true;
            }
        }
        string fileName = "Level" + level + "-" + wave;
        TextAsset textAsset = (TextAsset)Resources.Load("LevelConfig/" + fileName);
        LevelConfigModule data = JsonUtility.FromJson<LevelConfigModule>(textAsset.text);
        //Đoạc loaoocj enemy
        try
        {
            // The enemy source is tried first; any exception here, including a missing enemy file,
            // moves on to the rock source.
            LoadEnemyData(data.dataLevel, data.dataRound);
            if (GameManager.EnemyDataDict.ContainsKey(level))
            {
                // The list is shared, not copied, unless boss hp is set below.
                GameManager.EnemyDataDict[level].Add(wave, GameManager.EnemyDataDict[data.dataLevel][data.dataRound]);
            }
            else
            {
                Dictionary<int, List<EnemyObject>> dict = new Dictionary<int, List<EnemyObject>>();
                dict.Add(wave, GameManager.EnemyDataDict[data.dataLevel][data.dataRound]);
                GameManager.EnemyDataDict.Add(level, dict);
            }
            List<EnemyObject> listEnemy = GameManager.EnemyDataDict[level][wave];
            // Every enemy in the wave gets bossHp: a three-enemy source wave with bossHp 500
            // becomes three enemies with 500 hp each.
            if (data.bossCount > 0)
            {
                // Boss hp goes on copies, so the source wave keeps its own enemies.
                listEnemy = GameManager.EnemyDataDict[level][wave] = listEnemy.ConvertAll(e => e.Clone());
                for (int i = 0; i < listEnemy.Count; i++)
                {
                    listEnemy[i].hp = data.bossHp;
                }
            }
            return true;
        }
        catch
        {
            //Đoạn load stone
            try
            {
                // Reached only when the enemy source fails; a failure here too makes the method
                // return false.
                LoadStoneData(data.dataLevel, data.dataRound);
                // If the source is this very wave, LoadStoneData has already stored the list under
                // it, so adding it again would throw.
                if (level != data.dataLevel || wave != data.dataRound)
                {
                    if (GameManager.StoneDataDict.ContainsKey(level))
                    {
                        GameManager.StoneDataDict[level].Add(wave, GameManager.StoneDataDict[data.dataLevel][data.dataRound]);
                    }
                    else
                    {
                        Dictionary<int, List<StoneObject>> dict = new Dictionary<int, List<StoneObject>>();
                        dict.Add(wave, GameManager.StoneDataDict[data.dataLevel][data.dataRound]);
                        GameManager.StoneDataDict.Add(level, dict);
                    }
                }
                List<StoneObject> listStone = GameManager.StoneDataDict[level][wave];
                // The offset is applied to copies, so the source wave and other configs that
                // point at it keep their positions; y is replaced only when posSpawn.y is
                // positive.
                if (data.posSpawn.x != 0)
                {
                    listStone = GameManager.StoneDataDict[level][wave] = listStone.ConvertAll(s => s.Clone());
                    for (int i = 0; i < listStone.Count; i++)
                    {

                        // A rock at x 1.5 with posSpawn (2, 0) ends at x 3.5 and keeps its y. When
                        // posSpawn.x is 0, no copy is made and nothing moves, whatever posSpawn.y
                        // is.
                        listStone[i].x += data.posSpawn.x;
                        if (data.posSpawn.y > 0)
                        {
                            listStone[i].y = data.posSpawn.y;
                        }
                        listStone[i].posSpawn = data.posSpawn;
                    }
                }
                if (GameManager.currentLevel == 25)
                {
                    Debug.Log("Pos Spawn load la : " + listStone[0].posSpawn);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }


    }

    /// <summary>
    /// Reads one rock wave from DataRockWave/LevelN-W, a JSON array with one object per rock, and
    /// caches it under level and wave. Nothing is read when the wave is already cached. A missing
    /// file, or a value that does not parse, throws to the caller.
    /// </summary>
    public static void LoadStoneData(int level, int wave)
    {
        if (GameManager.StoneDataDict.ContainsKey(level))
        {
            if (GameManager.StoneDataDict[level].ContainsKey(wave))
            {
                return;
            }
        }
        string fileName = "Level" + level + "-" + wave;
        TextAsset textAsset = (TextAsset)Resources.Load("DataRockWave/" + fileName);
        JsonData json = JsonMapper.ToObject(textAsset.text);
        List<StoneObject> listStoneData = new List<StoneObject>();
        for (int i = 0; i < json.Count; i++)
        {
            StoneObject stoneObject = new StoneObject();
            listStoneData.Add(stoneObject);
            stoneObject.x = float.Parse(json[i]["x"].ToString());
            stoneObject.isDrop = bool.Parse(json[i]["isDrop"].ToString());
            stoneObject.point = int.Parse(json[i]["point"].ToString());
            stoneObject.type = int.Parse(json[i]["type"].ToString());
            // Each type step adds three to the drop chance: percentDrop 10 on a type 2 rock stores
            // 16.
            stoneObject.percentDrop = int.Parse(json[i]["percentDrop"].ToString()) + (3 * stoneObject.type);
            stoneObject.hp = float.Parse(json[i]["hp"].ToString());
            stoneObject.speed = float.Parse(json[i]["speed"].ToString());
            stoneObject.delayTime = float.Parse(json[i]["delayTime"].ToString());
        }
        if (GameManager.StoneDataDict.ContainsKey(level))
        {
            GameManager.StoneDataDict[level].Add(wave, listStoneData);
        }
        else
        {
            Dictionary<int, List<StoneObject>> dict = new Dictionary<int, List<StoneObject>>();
            dict.Add(wave, listStoneData);
            GameManager.StoneDataDict.Add(level, dict);
        }
    }

    /// <summary>
    /// Two-argument form used by the wave counters; it always reads regular LevelN-W files.
    /// </summary>
    public static void LoadEnemyData(int level, int wave)
    {
        LoadEnemyData(level, wave, false);
    }
    /// <summary>
    /// Builds one EnemyObject per stats entry, pairing entry i of the stats file with entry i of
    /// the Paths file, and caches the list under level and wave. A missing file or an unparsable
    /// value throws, and the wave counters treat that as the cue to try another source.
    /// </summary>
    public static void LoadEnemyData(int level, int wave, bool isEvent = false)
    {
        if (GameManager.EnemyDataDict.ContainsKey(level))
        {
            if (GameManager.EnemyDataDict[level].ContainsKey(wave))
            {
                Debug.Log("Da load level " + level + " wave " + wave + "roi ");
                return;
            }
        }
        List<EnemyObject> listEnemyData = new List<EnemyObject>();
        instance.nameData = "Level" + level + "-" + wave;
        if (isEvent)
        {
            // Event waves ignore the wave number and share one file per ten levels: levels 0 to 9
            // read Event1 and level 25 reads Event3. The cache key is still level and wave.
            instance.nameData = "Event" + (level / 10 + 1);
        }
        instance.statsData = LoadData(instance.nameData);
        instance.pathsData = LoadData("Paths/" + instance.nameData);
        // The Paths file must have at least as many entries as the stats file, or pathsData[i]
        // throws.
        instance.numEnemy = instance.statsData.Count;
        for (int i = 0; i < instance.statsData.Count; i++)
        {
            EnemyObject enemyData = new EnemyObject();
            instance.enemyStats = instance.statsData[i];
            instance.enemyPath = instance.pathsData[i];
            enemyData.hp = int.Parse(instance.enemyStats["Hp"].ToString());
            enemyData.pointForDie = int.Parse(instance.enemyStats["point"].ToString());
            enemyData.dropBonus = bool.Parse(instance.enemyStats["isDrop"].ToString());
            enemyData.percentBonus = int.Parse(instance.enemyStats["percentDrop"].ToString());
            enemyData.isFire = bool.Parse(instance.enemyStats["isFire"].ToString());
            enemyData.isLoop = bool.Parse(instance.enemyStats["isLoop"].ToString());
            enemyData.timeLoop = float.Parse(instance.enemyStats["timeLoop"].ToString());
            enemyData.delayStartFire = float.Parse(instance.enemyStats["delayStartFire"].ToString());
            enemyData.speedBullet = float.Parse(instance.enemyStats["speedBullet"].ToString());
            // typeEnemy is optional and stays 0 when absent; flyEndless below is handled the same
            // way.
            if (instance.statsData[i].Keys.Contains("typeEnemy"))
            {
                enemyData.typeEnemy = int.Parse(instance.statsData[i]["typeEnemy"].ToString());
            }
            // Bullet speed is raised to at least 4, so a file value of 2.5 is stored as 4.
            if (enemyData.speedBullet < 4)
            {
                enemyData.speedBullet = 4;
            }
            enemyData.isCuver = bool.Parse(instance.enemyPath["isCuver"].ToString());
            enemyData.loopPath = bool.Parse(instance.enemyPath["loopPath"].ToString());
            enemyData.delayTimeStart = float.Parse(instance.enemyPath["delayTimeStart"].ToString());
            enemyData.durationMove = float.Parse(instance.enemyPath["durationMove"].ToString());
            enemyData.hitTofly = bool.Parse(instance.enemyPath["hitToFly"].ToString());
            enemyData.durationHit = float.Parse(instance.enemyPath["durationHit"].ToString());
            enemyData.jumpToChar = bool.Parse(instance.enemyPath["jumpToChar"].ToString());
            enemyData.delayJump = float.Parse(instance.enemyPath["delayJump"].ToString());
            enemyData.moveToChar = bool.Parse(instance.enemyPath["moveToChar"].ToString());
            enemyData.durationMoveToChar = float.Parse(instance.enemyPath["durationMoveToChar"].ToString());
            enemyData.newType = bool.Parse(instance.enemyPath["newType"].ToString());
            if (instance.enemyPath.Keys.Contains("flyEndless"))
            {
                enemyData.flyEndless = float.Parse(instance.enemyPath["flyEndless"].ToString());
            }

            // totalPaths gives the point count N, read from keys x0 to x(N-1) and y0 to y(N-1) on
            // the z = 0 plane. For totalPaths 3, the points come from x0/y0, x1/y1 and x2/y2.
            int numPaths = int.Parse(instance.enemyPath["totalPaths"].ToString());
            Vector3[] paths = new Vector3[numPaths];
            for (int j = 0; j < paths.Length; j++)
            {
                paths[j] = new Vector3(float.Parse(instance.enemyPath["x" + j].ToString()), float.Parse(instance.enemyPath["y" + j].ToString()), 0);
            }
            enemyData.paths = paths;
            listEnemyData.Add(enemyData);
        }
        if (GameManager.EnemyDataDict.ContainsKey(level))
        {
            GameManager.EnemyDataDict[level].Add(wave, listEnemyData);
        }
        else
        {
            Dictionary<int, List<EnemyObject>> dict = new Dictionary<int, List<EnemyObject>>();
            dict.Add(wave, listEnemyData);
            GameManager.EnemyDataDict.Add(level, dict);
        }
    }

    /// <summary>
    /// Loads a JSON array from Resources/DataEnemy, with fileName relative to that folder, such as
    /// Paths/Level1-2 for a path file.
    /// </summary>
    public static JsonData LoadData(string fileName)
    {
        instance.textAsset = (TextAsset)Resources.Load("DataEnemy/" + fileName);
        string json = instance.textAsset.text;
        if (instance.textAsset != null)
        {
            return JsonMapper.ToObject(instance.textAsset.text);
        }

        return null;
    }

    public static void LoadLevelDefineData()
    {
        // Parses the LevelDefine resource into GameManager.levelDefine with Unity's JsonUtility.
        TextAsset textAsset = Resources.Load("LevelDefine") as TextAsset;

        GameManager.levelDefine = JsonUtility.FromJson<LevelDefine>(textAsset.text);
        Debug.Log("Tong so wave la : " + GameManager.levelDefine.listLevelDefine.Count);
    }

    /// <summary>
    /// Rebuilds the achievement list from DataAchievement, one row per line with three
    /// tab-separated columns: title, reward count and condition. Rows that share a title form one
    /// achievement with several tiers. They must be adjacent, since only a change of title from the
    /// row before starts a new achievement.
    /// </summary>
    public static void LoadAchievementData()
    {
        GameManager.AchievementDataList = new List<AchievementModule>();
        TextAsset textAsset = Resources.Load("DataAchievement") as TextAsset;
        string line = string.Empty;
        string remaining = textAsset.text;
        int newlineIndex = remaining.IndexOf('\n');
        int j = 0;
        string[] datasSub;
        char[] splitChars = new char[] { '\t' };
        string previousTitle = string.Empty;
        // Only lines ending in '\n' are read, so a last line with no newline is dropped;
        // Substring(0, newlineIndex - 1) cuts one character before the newline, meant for a '\r'
        // and otherwise eating the last character.
        while (newlineIndex > 0)
        {
            line = remaining.Substring(0, newlineIndex - 1);
            remaining = remaining.Remove(0, newlineIndex + 1);
            // If the next line is blank, its newline sits at index 0 and the loop stops there,
            // dropping every row after it.
            newlineIndex = remaining.IndexOf('\n');

            // A limit of 3 keeps any further tabs inside the third column. A row with fewer than
            // three columns throws at the indexing below.
            datasSub = line.Split(splitChars, 3);


            AchievementModule ach = new AchievementModule();
            ach.title = datasSub[0];
            ach.rewardCount = int.Parse(datasSub[1]);
            ach.condition = int.Parse(datasSub[2]);
            GameManager.AchievementDataList.Add(ach);
            if (datasSub[0].CompareTo(previousTitle) != 0)
            {
                // The j-th distinct title becomes the message of listAchievement[j], so that list
                // needs at least as many entries as there are title groups.
                GameManager.dataSave.listAchievement[j].msg = datasSub[0];
                previousTitle = datasSub[0];
                j++;
            }

        }
    }
}
