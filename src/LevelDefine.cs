/*
 * Serializable list that maps each id to a level, a wave and the kind of data file: enemy, stone
 * or config.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelDefine
{
    public enum DataFileType
    {
        ENEMY,
        STONE,
        CONFIG,
    }
    [System.Serializable]
    public struct LevelDefineItem
    {
        public int id;
        public int level;
        public int wave;
        public DataFileType dataFileType;
    }
    public List<LevelDefineItem> listLevelDefine;

}
