/*
 * Holds a list of per-platform AdMob ID sets for banner, full and video reward; Init is empty, so
 * nothing here loads ads.
 */
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using System.Collections.Generic;

public class SUAdmob3 : BaseSUUnit
{
    public List<AdmobModule> infoList;

    public override void Init()
    {
    }
}

[Serializable]
public class AdmobModule
{
    public RuntimePlatform OS;
	
	public string BannerId;

	public string FullId;
	
    public string VideoRewardId;
}
