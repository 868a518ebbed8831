using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    public float delay = 2;
    public bool turnOnFall = false;
    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
            print("hit by player");
            // Each new player contact schedules another fall, but only the first one adds a Rigidbody.
            Invoke("DelayedFall", delay);
        }
    }

    private void DelayedFall()
    {
        if (GetComponent<Rigidbody>() != null) return;
        print("delayed fall");
        this.gameObject.AddComponent<Rigidbody>();
        if (turnOnFall == true)
        {
            // Spin is random on the x and z axes only, from -100 to 99 with integer Range.
            GetComponent<Rigidbody>().AddTorque(Random.Range(-100, 100), 0, Random.Range(-100, 100));
        }
    }
}
