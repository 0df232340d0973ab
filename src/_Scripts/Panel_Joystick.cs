/*
 * Pointer surface for an auto-hide joystick. A press moves the child knob and its start point to
 * the pointer and shows it, drags go to MyJoystick.Drag, and ending a drag resets and hides the
 * knob.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Panel_Joystick : MonoBehaviour, IDragHandler, IEventSystemHandler, IEndDragHandler, IPointerDownHandler
{
    private MyJoystick myJoystick;

    void Start()
    {
        // Takes the first MyJoystick among the children; MyJoystick adds this component to its
        // parent when missing.
        myJoystick = GetComponentInChildren<MyJoystick>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        //鼠标按下
        if (myJoystick.isAutioHide)
        {
            myJoystick.SetStartPosition(eventData.position);//传开始坐标
            myJoystick.transform.position = eventData.position;
            myJoystick.ShowJoint();//显示摇杆图片
        }
        
    }

    public void OnDrag(PointerEventData eventData)
    {

        if (myJoystick.isAutioHide)
            myJoystick.Drag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        if(myJoystick.isAutioHide)
        {
            myJoystick.EndDrag(eventData);
            myJoystick.HideJoint();//隐藏摇杆图片
        }
    }
}
