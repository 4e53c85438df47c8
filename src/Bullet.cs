/*
 * Player bullet that destroys itself on any collision except with an object named Arm, and when it
 * enters a trigger tagged Enemy.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.name != "Arm")
        {
            GameObject.Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        print("I hit your battleship");
        if (other.gameObject.tag == "Enemy")
        {
        GameObject.Destroy(gameObject);
        }
    }
}
