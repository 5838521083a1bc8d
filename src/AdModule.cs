/*
 * Serializable data holder of an id, Android and iOS URLs, image URLs, a show flag and
 * package-name lists.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AdModule
{
    public List<string> PackagesCantShow;
    public bool CanShow;
    public int GameId;
    public string AndroidUrl;
    public string IOSUrl;
    public string IconUrl;
    public string MiniIconUrl;
    public List<string> LargeImgs;
}
