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
    // Nothing adds the counter to a scene, so this stays null.
    public static HUDFPS instance;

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
