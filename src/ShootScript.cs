using UnityEngine;

public class ShootScript : MonoBehaviour
{
    public GameObject bullet;
    public Transform camFootTransform;
    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            //print untuk membuat debug di console
            print("Shoot!");

            //Memanggil fungsi Play pada AudioSource
            GetComponent<AudioSource>().Play();

            // The bullet takes the camera foot's rotation, so it flies where the player is looking
            // horizontally.
            Instantiate(bullet, transform.position, camFootTransform.rotation);
        }

    }
}
