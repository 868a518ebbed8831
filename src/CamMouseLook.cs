using UnityEngine;

public class CamMouseLook : MonoBehaviour
{
    float rotY = 0f;
    public float mouseSensitivity = 200f;
    // Start is called before the first frame update
    void Start()
    {
        // Starting from the current yaw keeps the first frame from snapping to zero.
        rotY = transform.localRotation.eulerAngles.y;

        // Locking and hiding the cursor lets mouse movement turn the view without leaving the
        // window.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {


        float mouseX = Input.GetAxis("Mouse X");

        rotY += mouseX * mouseSensitivity * Time.deltaTime;

        // Only yaw is kept, so the rig never pitches or rolls.
        Quaternion targetRotation = Quaternion.Euler(0f, rotY, 0f);

        transform.rotation = targetRotation;
    }

}
