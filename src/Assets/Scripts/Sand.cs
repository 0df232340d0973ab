/*
 * Destroys this object five seconds after a GameObject named "car" enters its trigger.
 */
using UnityEngine;

public class Sand : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.name == "car")
        {
            Destroy(gameObject, 5);
        }
    }

}
