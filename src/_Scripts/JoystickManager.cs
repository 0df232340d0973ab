/*
 * Static name-to-joystick registry, so scripts read stick values by name without holding
 * references. Joysticks register in Start and unregister on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoystickManager : MonoBehaviour {

    static Dictionary<string, MyJoystick> dic_Joystick = new Dictionary<string, MyJoystick>();

    /// <summary>
    /// A duplicate name logs an error and the first registration is kept.
    /// </summary>
    public static void RegistJoystick(string name, MyJoystick myJoint)
    {
        if (!dic_Joystick.ContainsKey(name))
        {
            dic_Joystick.Add(name, myJoint);
        }
        else
        {
            Debug.LogError("登记摇杆出错，换个名字");
        }
    }

    public static void RemoveJoystick(string name)
    {
        if (dic_Joystick.ContainsKey(name))
        {
            dic_Joystick.Remove(name);
        }
    }

    public static Vector2 GetJointValue(string jointName)
    {
        if (dic_Joystick.ContainsKey(jointName))
        {
            return dic_Joystick[jointName].GetJointValue();
        }
        else
        {
            Debug.LogError("没有名为"+jointName+"的摇杆");
        }
        // An unknown name logs an error on every call and reads as zero input.
        return new Vector2(0, 0);
    }

    public static Vector2 GetJointValue()
    {
        if (dic_Joystick.Count > 0)
        {
            // Returns the first key the dictionary enumerates. With several sticks, that order is
            // not defined.
            foreach(string key in dic_Joystick.Keys)
            {
                return dic_Joystick[key].GetJointValue();
            }
        }
        else
        {
            Debug.LogError("没有摇杆");
        }
        return new Vector2(0, 0);
    }

}
