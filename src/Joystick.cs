using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. The input is the drag's offset from the background's centre divided by its
/// radius (half its size), limited to length 1 and to the axes that axisOptions allows.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }
    public Vector2 Direction { get { return new Vector2(Horizontal, Vertical); } }

    public AxisOptions axisOptions = AxisOptions.Both;
    public RectTransform background;
    private Vector2 input = Vector2.zero;

    protected virtual void Start()
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // The canvas is in screen space, so the background's position is its centre on the screen.
        Vector2 radius = background.sizeDelta / 2;
        Vector2 offset = eventData.position - (Vector2)background.position;
        input = new Vector2(offset.x / radius.x, offset.y / radius.y);
        if (axisOptions == AxisOptions.Horizontal) input.y = 0;
        if (axisOptions == AxisOptions.Vertical) input.x = 0;
        HandleInput(input.magnitude, input.normalized, radius, null);
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
            input = normalised;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }

    /// <summary>
    /// A screen point as the background's anchored position within this joystick's area.
    /// </summary>
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        return screenPosition - (Vector2)background.parent.position;
    }
}
