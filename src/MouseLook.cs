using UnityEngine;

/// <summary>
/// First-person look: the camera pitches itself, and yaw turns the player body.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public float mouseSen = 100f;
    public Transform playerBody;
    private float xRotation = 0f;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSen * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSen * Time.deltaTime;

        // Subtracted so moving the mouse up looks up.
        xRotation -= mouseY;
        // Clamped to ±90° so the view cannot flip over the top.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        playerBody.Rotate(Vector3.up * mouseX);

        
    }
}
