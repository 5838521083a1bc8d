using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
    private Reporter reporter;

    void Awake()
    {
        // Needs a Reporter on this same GameObject.
        reporter = GetComponent<Reporter>();
    }

    void OnGUI()
    {
        // Unity calls OnGUI once per GUI event, often several times per frame.
        reporter.OnGUIDraw();
    }
}
