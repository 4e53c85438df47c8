/*
 * Trophy pickup: on contact with the Player it adds one to the saved trophy count that BossLevel
 * checks, then returns to the Lobby.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class trophy : MonoBehaviour
{
    public float trophyNum;
    void Start()
    {
        
    }

    
    void Update()
    {
        // Read every frame so the increment uses the current saved count.
        trophyNum = PlayerPrefs.GetFloat("trophy",0);
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
        GameObject.Destroy(gameObject);
        PlayerPrefs.SetFloat("trophy", trophyNum + 1);
        SceneManager.LoadScene("Lobby");
        }
    }
}
