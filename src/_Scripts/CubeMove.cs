/*
 * Moves the object on its local x/z plane from the named joystick's x/y value, scaled by moveSpeed
 * per second.
 */
using UnityEngine;

public class CubeMove : MonoBehaviour {

    public string controlJoysticName;
    public float moveSpeed = 5f;

    void Update()
    {
        Vector2 value = JoystickManager.GetJointValue(controlJoysticName);
        Vector3 v3 = new Vector3(value.x, 0, value.y) * moveSpeed * Time.deltaTime;

        transform.Translate(v3);
    }

}
