/*
 * Pushes a spawned bullet forward once, removes it after one second, and on entering an
 * Enemy-tagged trigger destroys both the enemy and itself.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            Destroy(other.gameObject);
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody>().AddForce(transform.forward * 200);

        Destroy(this.gameObject, 1f);
    }
}
