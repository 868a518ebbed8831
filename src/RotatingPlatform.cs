using UnityEngine;

public class RotatingPlatform : MonoBehaviour
{
    public float speed = 10;
    public Vector3 direction = new Vector3(0,1, 0);
    // Update is called once per frame
    void Update()
    {
        // direction scales per-axis speed in degrees per second, so (0,1,0) spins only around y.
        transform.Rotate(speed * direction * Time.deltaTime);
    }
}
