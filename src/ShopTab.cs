/// <summary>
/// Shop tabs in button order; the value indexes the tab buttons.
/// </summary>
public enum ShopTab
{
    GOLD = 0,
    PACK = 1,
    MISC = 2,
    CRYSTAL = 3
}
