// Stand-in for small asset-store plugins: AndroidNativeFunctions, HUDFPS (FPS counter), Reporter (logs viewer).
using UnityEngine;

public class AndroidNativeFunctions : MonoBehaviour
{
    public static bool isInstalledApp(string packageName)
    {
        return false;
    }

    public static void ShowToast(string message, bool shortDuration)
    {
        Debug.Log("Toast: " + message);
    }
}

public class HUDFPS : MonoBehaviour
{
    public static HUDFPS instance;

    void Awake()
    {
        instance = this;
    }

    public static void ClearValue()
    {
    }
}

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
    }
}
