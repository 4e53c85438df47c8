/*
 * Keeps the health bar in sync with the health stored in PlayerPrefs, which enemies and boss
 * bullets lower directly. When it reaches zero, health is reset to 3, 500 points are deducted and
 * the Lobby scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public float maxHealth = 3;
    public float health;
    public float currentHealth;
    public HealthBar healthBar;
    public float score;

    void Start()
    {
        health = PlayerPrefs.GetFloat("health", 3);
        healthBar.SetMaxHealth(maxHealth);
        score = PlayerPrefs.GetFloat("score", 0);
        
    }

    // Update is called once per frame
    void Update()
    {
        
        health = PlayerPrefs.GetFloat("health", 3);
        if(health <= 0)
        {
            // Resetting before the load keeps the zero from carrying into the Lobby.
            PlayerPrefs.SetFloat("health", 3);
            SceneManager.LoadScene("Lobby");
            // LoadScene takes effect after this frame, so the score change below still runs.
            score = PlayerPrefs.GetFloat("score", 0);
            PlayerPrefs.SetFloat("score", score - 500);
        }
        else
        {
        PlayerPrefs.SetFloat("health", health);
        healthBar.SetHealth(health);

        }
    }
}
