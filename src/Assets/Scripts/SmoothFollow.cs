/*
 * Eases this transform each frame toward the target plus a (2,2) offset, keeping its own z. It
 * does nothing while target is unset.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    private Transform thisTransform;
    private Vector3 offSet = new Vector3(2, 2, 0);

    void Start()
    {
        thisTransform = transform;
    }

    void Update()
    {
        if (!target)
            return;

        Vector3 targetPos = new Vector3(target.position.x, target.position.y, thisTransform.position.z) + offSet; //得到目标位置

        //左右坐标取值范围不要越界
        if (targetPos.x > -10 && targetPos.x < 300)
        {
            // Target x outside -10 to 300 freezes the whole follow, y included, instead of
            // clamping.
            thisTransform.position = Vector3.Lerp(thisTransform.position, targetPos, 5 * Time.deltaTime);
        }
    }
}
