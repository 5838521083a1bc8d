/// <summary>
/// Serializable save record holding a claimed flag, a star count and crystal drop counts for easy,
/// medium and hard.
/// </summary>
[System.Serializable]
public class BossModeSaveData
{
    public bool claimed;
    public int star;
    public int easyCrystalDropCount;
    public int mediumCrystalDropCount;
    public int hardCrystalDropCount;
}
