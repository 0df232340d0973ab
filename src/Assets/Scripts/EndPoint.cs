/*
 * Does the same "car" layer trigger check as the death area, calling GameManager.OnGameOver and so
 * pausing play.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("car"))
        {
            GameManager.Instance.OnGameOver();
        }
    }

}
