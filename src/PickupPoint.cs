/*
 * When the player enters this trigger, adds 10 points to the GameController-tagged controller and
 * removes this object's parent.
 */
using UnityEngine;

public class PickupPoint : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>().totalPoint += 10;

            Destroy(this.transform.parent.gameObject);
        }
    }
}
