/*
 * Each physics step moves this object toward a point half a unit above the player by spherical
 * interpolation.
 */
using UnityEngine;

public class CamFoot : MonoBehaviour
{
    public Transform playerTransform;
    private float yOffset = 0.5f;
    private float slerpSpeed = 100;

    void FixedUpdate()
    {
        Vector3 targetPos = playerTransform.position;

        targetPos.y += yOffset;

        // Slerp clamps its factor to 1, so a step of 0.02 times 100 lands exactly on the target.
        Vector3 newPos = Vector3.Slerp(transform.position, targetPos, Time.fixedDeltaTime * slerpSpeed);

        transform.position = newPos;
    }
}
