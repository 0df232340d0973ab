/*
 * Drives a 2D car by turning combined keyboard and joystick input into a motor speed, which is
 * applied to every WheelJoint2D on the object each frame. Pushing accelerates toward the pushed
 * side, and pushing against current motion adds an extra braking rate. With no input the speed
 * coasts toward zero.
 */
using UnityEngine;

#pragma warning disable 618

public class CarMove : MonoBehaviour {

    private WheelJoint2D[] wheelJoint2Ds;

    private float currentSpeed;

    public float maxMotoSpeed = 500;

    private JointMotor2D motor = new JointMotor2D();

    private float ac_Speed = 300;
    private float slide_Ac_Speed = 100;
    private float brake_Ac_Speed = 500;

    void Start()
    {
        wheelJoint2Ds = GetComponents<WheelJoint2D>();
    }

    void Update()
    {

        // The keyboard axis is negated and added to joystick "1" x, so both sources sum; an
        // unregistered joystick contributes zero.
        float axis = -Input.GetAxis("Horizontal") + JoystickManager.GetJointValue("1").x;
        //车轮加速或刹车 
        if (axis != 0)
        {
            if (axis < 0 && currentSpeed > 0) //向左拉   当前向右
            {
                // Reversing input subtracts the brake rate on top of the normal acceleration
                // below. For example, axis -1 at speed 100 over 0.1 s gives 100 - 50 - 30 = 20.
                currentSpeed -= brake_Ac_Speed * Time.deltaTime;
            }
            else if (axis > 0 && currentSpeed < 0) //向右拉   当前向左
            {
                currentSpeed += brake_Ac_Speed * Time.deltaTime;
            }

            currentSpeed += ac_Speed * axis * Time.deltaTime; //追加当前速度 正数或负数

            //限制速度
            currentSpeed = Mathf.Clamp(currentSpeed, -maxMotoSpeed, maxMotoSpeed);
        }
        //车轮速度自动降低
        else
        {
            // Speeds within ±0.1 are set to exactly zero instead of decaying further.
            if (currentSpeed > 0.1f)
                currentSpeed -= slide_Ac_Speed * Time.deltaTime;
            else if (currentSpeed < -0.1f)
                currentSpeed += slide_Ac_Speed * Time.deltaTime;
            else
                currentSpeed = 0;
        }

        SetWheelsSpeed(currentSpeed);
    }
    void SetWheelsSpeed(float speed)
    {
        foreach (var item in wheelJoint2Ds)
        {
            item.useMotor = true;
            // The one motor struct is reconfigured and assigned to each joint, so all wheels get
            // the same speed and 10000 max torque.
            motor.motorSpeed = speed;
            motor.maxMotorTorque = 10000; //赋值最大扭矩
            item.motor = motor;
        }
    }
}
