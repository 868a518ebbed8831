/*
 * Once the player first collides with it, moves the platform at a fixed speed from point1 toward
 * point2. When canReturn is set, it shuttles between the two points by swapping the target on
 * arrival.
 */
using UnityEngine;

public class ElevatorScript : MonoBehaviour
{
    public float speed = 10;
    public Transform point1;
    public Transform point2;
    public bool canElevate = false;
    public bool canReturn = false;

    private Transform target;

    // Start is called before the first frame update
    void Start()
    {
        // The first trip always heads to point2.
        target = point2;
    }

    void FixedUpdate()
    {
        if(canElevate == true)
        {
            float step = speed * Time.fixedDeltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);

            if(canReturn == true)
            {
                // Within 0.1 units of an end, the target flips to the other end; without canReturn
                // the platform stops at point2.
                if ((point2.position - transform.position).magnitude < 0.1f)
                {
                    target = point1;
                    print("close to target");
                }
                if ((point1.position - transform.position).magnitude < 0.1f)
                {
                    target = point2;
                    print("close to target");
                }
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Nothing sets this back to false, so the platform keeps moving after the player
            // leaves.
            canElevate = true;
        }
    }
}
