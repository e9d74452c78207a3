using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The camera's zoom, changed by the mouse wheel. UI lines grow with it to keep their look on screen.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public float zoom = 5;
    protected UnityEvent zoomChange = new UnityEvent();

    public void OnZoomChange(UnityAction callback)
    {
        zoomChange.AddListener(callback);
    }

    public float UILineBaseWidth()
    {
        return zoom * 0.2f;
    }

    void Update()
    {
        if (Input.mouseScrollDelta.y == 0) {
            return;
        }
        zoom = Mathf.Max(1, zoom - Input.mouseScrollDelta.y);
        zoomChange.Invoke();
    }
}
