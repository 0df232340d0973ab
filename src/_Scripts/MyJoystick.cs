/*
 * On-screen joystick that moves its knob image within movementRange of a start point. The offset
 * becomes an axis value from -1 to 1 that JoystickManager hands out by name; x is start minus
 * knob, so dragging right gives negative x, while y is positive upward. In auto-hide mode the
 * parent Panel_Joystick drives Drag and EndDrag; otherwise the knob's own drag events do.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum AxisOption
{
    // Options for which axes to use
    Both,           // Use both
    OnlyHorizontal, // Only horizontal
    OnlyVertical    // Only vertical
}

public class MyJoystick : MonoBehaviour,IDragHandler,IEventSystemHandler,IEndDragHandler {

    public string joystickName;
    public AxisOption axisOption = AxisOption.Both;
    /// <summary>
    /// Maximum knob offset in pointer-position units, also the divisor that scales offsets into the
    /// -1 to 1 range.
    /// </summary>
    public int movementRange = 200;

    public bool isAutioHide = true;

    private Image thisImage;

    Vector3 m_StartPos;
    bool m_UseX;                
    bool m_UseY;

    Vector2 joystickValue = new Vector2(0, 0);

    void Start()
    {
        thisImage = transform.GetComponent<Image>();
        SetUseAxes();
        JoystickManager.RegistJoystick(joystickName, this);
        m_StartPos = transform.position;

        if (isAutioHide)
        {
            // Adds Panel_Joystick to the parent when missing, since auto-hide mode relies on it
            // for pointer events.
            Panel_Joystick pj = transform.parent.GetComponent<Panel_Joystick>();
            if (pj == null)
                transform.parent.gameObject.AddComponent<Panel_Joystick>();

            HideJoint();
        }
    }

    void SetUseAxes()
    {
        switch (axisOption)
        {
            case AxisOption.Both:
                // Use both
                m_UseX = true;
                m_UseY = true;
                break;
            case AxisOption.OnlyHorizontal:
                // Only horizontal
                m_UseX = true;
                m_UseY = false;
                break;
            case AxisOption.OnlyVertical:
                // Only vertical
                m_UseX = false;
                m_UseY = true;
                break;
        }
    }

    public Vector2 GetJointValue()
    {
        return joystickValue;
    }

    public void SetStartPosition(Vector3 v3)
    {
        m_StartPos = v3;
    }
    void UpdateVirtualAxes(Vector3 value)
    {
        // For example, start (100,100), knob (150,60) and range 200 give delta (-50,40), then
        // (-50,-40) after the flip, so the value is (-0.25,-0.2).
        var delta = m_StartPos - value;
        delta.y = -delta.y;
        delta /= movementRange;
        // A disabled axis is never written, so it stays at its initial zero.
        if (m_UseX)
        {
            joystickValue.x = delta.x;
        }

        if (m_UseY)
        {
            joystickValue.y = delta.y;
        }
    }

    public void ShowJoint()
    {
        thisImage.enabled = true;
    }

    public void HideJoint()
    {
        thisImage.enabled = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isAutioHide)
            Drag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isAutioHide)
            EndDrag(eventData);
    }

    public void Drag(PointerEventData eventData)
    {
        Vector3 newPos = Vector3.zero;

        if (m_UseX)
        {
            // Each enabled axis offset is truncated to whole units and clamped to ±movementRange;
            // a disabled axis leaves the knob at start.
            int delta = (int)(eventData.position.x - m_StartPos.x);
            delta = Mathf.Clamp(delta, -movementRange, movementRange);
            newPos.x = delta;
        }

        if (m_UseY)
        {
            int delta = (int)(eventData.position.y - m_StartPos.y);
            delta = Mathf.Clamp(delta, -movementRange, movementRange);
            newPos.y = delta;
        }

        Vector3 v3 = new Vector3(m_StartPos.x + newPos.x, m_StartPos.y + newPos.y, m_StartPos.z + newPos.z);

        // Per-axis clamping still allows a diagonal up to range × √2, so LimitPosition pulls it
        // back onto the circle.
        v3 = LimitPosition(v3); //限制摇杆范围
        //移动摇杆
        transform.position = v3;
        //得到摇杆方向值并广播
        UpdateVirtualAxes(transform.position);
    }

    public void EndDrag(PointerEventData eventData)
    {

        // Snapping back and recomputing from the start position sets the value to zero.
        transform.position = m_StartPos;
        UpdateVirtualAxes(m_StartPos);
    }

    private Vector3 LimitPosition(Vector3 currentPosition)
    {
        if (Vector3.Distance(currentPosition, m_StartPos) > movementRange)
        {
            Vector3 normalized = (currentPosition - m_StartPos).normalized;
            return normalized * movementRange + m_StartPos;
        }
        else
        {
            return currentPosition;
        }
    }

    void OnDestroy()
    {
        JoystickManager.RemoveJoystick(joystickName);
    }
}
