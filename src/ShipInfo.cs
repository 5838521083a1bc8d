using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Static configuration of one ship; prices are indexed from the first upgrade step.
/// </summary>
[Serializable]
public class ShipInfo
{
    public string shipName;
    public int unLockPrice;
    public int unlockCrystalPrice;
    public List<int> bulletLevelPrice;
    public List<int> powerLevelPrice;
    public List<Sprite> listSkinSprites;
    public List<Sprite> listSkinBulletSprites;
    public List<Sprite> listSubBulletSprites;
    public List<SkeletonDataAsset> listSkinSpineDataAsset;
}
