/*
 * Pans the main camera vertically by dragging and turns short taps on objects in buttonLayer into
 * LevelButton clicks. LateUpdate reads the pointer each frame, sorts it into tap, drag or idle,
 * then eases the camera toward target. Because target persists between frames, the camera keeps
 * gliding after release until it arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class CameraDrag : MonoBehaviour
{
    private Vector3 ResetCamera;
    Vector3 Origin;
    Vector3 Diference;
    bool Drag = false;
    public Vector3 maxPoint;
    public Vector3 minPoint;
    private Vector3 cameraSize;

    private Vector3 inpuMousePos;

    public LayerMask buttonLayer;
    void Awake()
    {
        float height = 2f * Camera.main.orthographicSize;
        float width = height * Camera.main.aspect;
        cameraSize = new Vector3(width, height, 0);
        ResetCamera = Camera.main.transform.position;

        target = Camera.main.transform.position;
    }
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Starts at the camera's own position, so nothing moves until the first drag.
    /// </summary>
    public Vector3 target;
    void LateUpdate()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }
        // The press position is kept so that the release can tell a tap from a drag.
        if (Input.GetMouseButtonDown(0))
        {
            inpuMousePos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 upmousePos = Input.mousePosition;
            // A release within 20 pixels of the press on both axes counts as a tap.
            if (Mathf.Abs(upmousePos.x - inpuMousePos.x) < 20
                && Mathf.Abs(upmousePos.y - inpuMousePos.y) < 20)
            {
                Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.GetRayIntersection(touchRay, Mathf.Infinity, buttonLayer);

                if (hit.transform != null)
                {
                    LevelButton button = hit.transform.gameObject.GetComponent<LevelButton>();
                    button.OnClick();
                    return;
                }

            }
        }
        if (Input.GetMouseButton(0))
        {
            Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.GetRayIntersection(touchRay, Mathf.Infinity, buttonLayer);

            // Holding over a button neither starts a drag nor eases the camera this frame.
            if (hit.transform != null)
            {
                return;
            }


            // Origin is fixed when the drag starts while Diference follows the pointer, so target
            // moves opposite to the pointer and the grabbed point stays under it.
            Diference = (Camera.main.ScreenToWorldPoint(Input.mousePosition)) - Camera.main.transform.position;
            if (Drag == false)
            {
                Drag = true;
                Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        else
        {
            Drag = false;
        }
        if (Drag == true)
        {
            target = Origin - Diference;

            // y is clamped so the view's edges stay between minPoint.y and maxPoint.y. For
            // example, orthographicSize 5 gives a height of 10, so with minPoint.y -20 and
            // maxPoint.y 30 the y stays in [-15, 25]; x is pinned to 0 and z to -10.
            target = new Vector3(0, Mathf.Clamp(target.y, minPoint.y + cameraSize.y / 2, maxPoint.y - cameraSize.y / 2), -10);
        }
        // Closes 10% of the remaining distance each frame.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, target, 0.1f);
        if (Input.GetMouseButton(1)) Camera.main.transform.position = ResetCamera;
    }
}
