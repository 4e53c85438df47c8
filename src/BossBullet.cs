/*
 * Boss projectile that destroys itself when its timer runs out or it hits any collider, and takes
 * one point from the saved player health when it enters a trigger tagged Player.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    public float health;
    public float timer;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            GameObject.Destroy(gameObject);
        }
        
    }

    void OnCollisionEnter(Collision collision)
    {
        {
            GameObject.Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
        // Destroy is deferred to the end of the frame, so the health update below still runs.
        GameObject.Destroy(gameObject);
        health = PlayerPrefs.GetFloat("health", 3);
        health -= 1;
        PlayerPrefs.SetFloat("health", health);
        }
    }
}
