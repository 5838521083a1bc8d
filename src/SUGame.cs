using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the service units and hands them out by type.
/// </summary>
public class SUGame : MonoBehaviour
{
    public List<BaseSUUnit> listUnit;

    static SUGame instance;

    void Awake()
    {
        instance = this;
        foreach (var unit in listUnit)
        {
            unit.Init();
        }
    }

    /// <summary>
    /// Null when no SUGame is awake or it has no unit of this type.
    /// </summary>
    public static T Get<T>() where T : BaseSUUnit
    {
        if (instance == null)
        {
            return null;
        }
        foreach (var unit in instance.listUnit)
        {
            T result = unit as T;
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }
}
