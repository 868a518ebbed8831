/*
 * Copies the player's position onto this object every frame and leaves its rotation unchanged.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform playerTransform;
    void Update()
    {
        this.transform.position = playerTransform.position;
    }
}
