/*
 * A physical collision with a Player-tagged object calls the death sequence on the shared game
 * controller, which its Start must already have set.
 */
using UnityEngine;

public class DeathTouchScript : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            GameControllerScript.shared.Die();
        }
    }
}
