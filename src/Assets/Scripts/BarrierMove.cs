/*
 * Moves the object back and forth along x between its starting x and moveDistance beyond it. It
 * reverses dir at either bound and travels moveSpeed units per second.
 */
using UnityEngine;

public class BarrierMove : MonoBehaviour {

    private Vector3 startPosition;
    private Transform barTransform;

    private float moveDistance = 20;
    private float moveSpeed = 5;

    private int dir = 1;

    void Start () {
        startPosition = transform.position;
        barTransform = transform;
    }
	
	void Update () {

        // The bounds come from the position cached in Start, so the range stays fixed while the
        // object moves.
        if (barTransform.position.x <= startPosition.x)
        {
            dir = 1;
        }
        else if (barTransform.position.x >= startPosition.x + moveDistance)
        {
            dir = -1;
        }
        barTransform.Translate(dir * moveSpeed * Time.deltaTime, 0, 0);

    }
}
