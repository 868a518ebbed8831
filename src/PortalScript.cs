/*
 * Loads the scene with build index sceneNumber when a Player-tagged object enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PortalScript : MonoBehaviour
{
    public int sceneNumber = 0;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            print("portal!");
            SceneManager.LoadScene(sceneNumber);
        }
    }
}
