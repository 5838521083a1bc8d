/*
 * Builds list rows by cloning a hidden template under content. Init runs once, from Awake or on
 * first need, and records content's starting local position for ScrollToStart.
 */
using UnityEngine;

/// <summary>
/// Scrolling list: rows are copies of the hidden template placed under content.
/// </summary>
public class GridView : MonoBehaviour
{
    public GameObject itemTemplate;
    public Transform content;

    bool isInitialized;
    Vector3 startPos;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (isInitialized)
        {
            return;
        }
        isInitialized = true;
        startPos = content.localPosition;
        itemTemplate.SetActive(false);
    }

    public GameObject AddContent()
    {
        Init();
        // Init runs first, so the template is already hidden and startPos recorded even when Awake
        // has not run yet.
        GameObject item = Instantiate(itemTemplate, content);
        item.SetActive(true);
        return item;
    }

    public void RemoveContent(GameObject item)
    {
        Destroy(item);
    }

    public void ScrollToStart()
    {
        Init();
        content.localPosition = startPos;
    }
}
