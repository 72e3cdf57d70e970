/*
 * Turns touches and drags on an input image into a scaled local position stored in
 * DirSpeedPlayerMove, which player scripts read each frame. A pointer press is handled as a drag,
 * and releasing leaves the last value in place.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerMoveJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public Image InputZone;
    public Vector2 DirSpeedPlayerMove;

    Vector3 VectorInput;

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            InputZone.rectTransform,
            ped.position,
            ped.pressEventCamera,
            out pos))
        {
            // Dividing by the rect size gives fractions of the zone; with a centered pivot, 50 px
            // right of center in a 200 px zone gives 0.25.
            pos.x = (pos.x / InputZone.rectTransform.sizeDelta.x);
            pos.y = (pos.y / InputZone.rectTransform.sizeDelta.y);

            VectorInput = new Vector3(pos.x * 2, 0f, pos.y * 2);
            VectorInput = (VectorInput.magnitude > 1.0f) ? VectorInput.normalized : VectorInput;

        }

        DirSpeedPlayerMove = pos;
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }
}
