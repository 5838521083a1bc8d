/// <summary>
/// What a watched rewarded video grants.
/// </summary>
public enum RewardVideoType
{
    Noone,
    AddOneSpin,
    AddOneLife,
    Bonus,
    X2Gold
}
