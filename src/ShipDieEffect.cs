/*
 * Pooled death effect that returns itself to the pool three seconds after each enable.
 */
using UnityEngine;

public class ShipDieEffect : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("Clear", 3);
    }

    void Clear()
    {
        PoolManager.Clear(this);
    }
}
