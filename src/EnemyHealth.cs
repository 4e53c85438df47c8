/*
 * Enemy hit points: each trigger entry by an object tagged Bullet removes one point, and once
 * health reaches zero Update adds scoreWorth to the saved score and destroys the enemy.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float health;
    public float scoreWorth;
    public float score;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Read fresh each frame so the award adds to whatever other scripts have saved.
        score = PlayerPrefs.GetFloat("score", 0);
        if(health <= 0)
        {
            PlayerPrefs.SetFloat("score", score + scoreWorth);
            GameObject.Destroy(gameObject);
        }
        
    }
    void OnTriggerEnter(Collider other)
    {
        print("I hit your battleship");
        if (other.gameObject.tag == "Bullet")
        {
        health -= 1;
        }
    }
}
