/*
 * When the player enters this trigger, spawns the particles prefab here, removes that copy after
 * three seconds and destroys this pickup.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour
{
    public GameObject particles;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            GameObject spawnedParticle = Instantiate(particles, transform.position, transform.rotation);

            Destroy(spawnedParticle, 3f);

            Destroy(this.gameObject);
        }
    }

}
