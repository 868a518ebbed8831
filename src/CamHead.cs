/*
 * Turns this object every frame to face the player's position.
 */
using UnityEngine;

public class CamHead : MonoBehaviour
{
    public Transform playerTransform;
    void Update()
    {
        transform.LookAt(playerTransform);
    }
}
