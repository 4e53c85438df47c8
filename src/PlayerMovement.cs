/*
 * Moves a CharacterController from the horizontal and vertical axes relative to the player's
 * facing, and applies gravity through its own vertical velocity. A sphere at groundCheck decides
 * whether the player is grounded.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;
    public float speed;
    public float gravity = -9.81f;
    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;
    private bool isGrounded;
    private Vector3 velocity;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        if(isGrounded && velocity.y < 0)
        {
            // A small negative value rather than zero keeps the controller pressed to the ground
            // so the sphere check stays true.
            velocity.y = -2f;
        }
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;
        controller.Move(move * speed * Time.deltaTime);
        velocity.y += gravity * Time.deltaTime;
        // Gravity is applied twice by deltaTime: velocity gains gravity times dt, then the
        // controller moves velocity times dt.
        controller.Move(velocity * Time.deltaTime);

        
    }
}
