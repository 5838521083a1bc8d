using UnityEngine;

public class RocketHitEnemy : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns this object to the pool.
    /// </summary>
    public void Clear()
    {
        PoolManager.Clear(this);
    }
}
