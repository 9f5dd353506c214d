using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. While held, currpos is the pointer's screen position; the offset from the
/// stick's own position, kept within radius pixels, gives dist (in hundreds of pixels) and
/// the unit direction joydelta on the ground plane. Released, all of them are zero.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius;
    public Vector2 currpos;
    public Vector3 joydelta;
    public Vector3 LastDelta;
    public float dist;

    public void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        currpos = eventData.position;
        Vector2 offset = Vector2.ClampMagnitude(currpos - (Vector2)transform.position, radius);
        dist = offset.magnitude / 100;
        joydelta = new Vector3(offset.x, 0, offset.y).normalized;
        if (joydelta != Vector3.zero)
        {
            LastDelta = joydelta;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        currpos = Vector2.zero;
        joydelta = Vector3.zero;
        dist = 0;
    }
}
