/*
 * Begins a run of random levels: saves levelAmount and the starting level counter that NextLevel
 * counts down, then loads a scene named by a random number from 1 to levelAmount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartRun : MonoBehaviour
{
    public int levelAmount;
    public int level2Go;
    public int level;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            startRun();
        }
    }
public void startRun()
{
    PlayerPrefs.SetInt("levelAmount", levelAmount);
    PlayerPrefs.SetInt("level", level);
    // With levelAmount 4 this picks a scene named "1" to "4".
    level2Go = Random.Range(1,levelAmount + 1);
    SceneManager.LoadScene(level2Go.ToString());
}
}
