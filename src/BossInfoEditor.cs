/*
 * Serializable data for boss entries: each BossModeInfoModule holds one boss's name, reward, and
 * per-difficulty crystal drop limits and percentages, and both containers hold a list of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BossModeInfoModule
{
    public string bossName;
    public PackItemType rewardItemType;
    public int rewardValue;
    /// <summary>
    /// Only easyMax has a non-zero default; every other number starts at zero unless set.
    /// </summary>
    public int easyMax = 4;
    public int mediumMax;
    public int hardMax;
    public float easyCrystalDropPercent;
    public float mediumCrystalDropPercent;
    public float hardCrystalDropPercent;
}

[Serializable]
public class BossInfoSaveModule
{
    public List<BossModeInfoModule> bossInfo;
}

[Serializable]
public class BossInfoEditor : MonoBehaviour
{
    public List<BossModeInfoModule> bossInfo;
}
