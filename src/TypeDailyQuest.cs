/// <summary>
/// Category of a daily quest, in the order of the IDDailyQuest groups.
/// </summary>
public enum TypeDailyQuest
{
    CAMPAIN,
    BOSS,
    ENDLESS,
    OTHER,
    SOCIAL
}
