using UnityEngine;

/// <summary>
/// A service unit registered in SUGame, which calls Init once at start.
/// </summary>
public class BaseSUUnit : MonoBehaviour
{
    public virtual void Init()
    {
    }
}
