/*
 * After any collision, tilts this object toward the player each physics step, turning at most
 * rotationSpeed degrees per second.
 */
using UnityEngine;

public class imp : MonoBehaviour
{
    private bool isActive = false;
    public float annoyance = 0.1f;
    public Transform playerTransform;
    private Quaternion newRotation;
    public float rotationSpeed = 10;
    // Start is called before the first frame update
    void Start()
    {
        newRotation = transform.rotation;
    }

    void FixedUpdate()
    {
        if(isActive == true)
        {
            // For a player 20 units ahead in z with annoyance 0.1, the tilt is 2 degrees about x;
            // the x gap is negated for the z tilt.
            float xRotation = (playerTransform.position.z - transform.position.z) * annoyance;

            float zRotation = (playerTransform.position.x - transform.position.x) * -annoyance;

            newRotation = Quaternion.Euler(xRotation, 0, zRotation);
        }

        float step = rotationSpeed * Time.deltaTime;

        transform.rotation = Quaternion.RotateTowards(transform.rotation, newRotation, step);
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Any collision turns tracking on, and nothing turns it off.
        isActive = true;
    }
}
