/*
 * Exit trigger for a level in a run. If the player touches it with no Enemy-tagged objects left,
 * it lowers the saved level counter and loads either a random numbered scene or, when the counter
 * was already 0, the Trophy scene. Touching it while enemies remain shows message for timerAmount
 * seconds instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class NextLevel : MonoBehaviour
{
    AllEnemiesGone allEnemiesGone;
    public GameObject player;
    public int levelAmount;
    public int level;
    public int level2Go;
    public string message;
    public float timer;
    public float timerAmount;
    public bool displayMessage;
    public TextMeshProUGUI textDisplay;

    void Start()
    {
        levelAmount = PlayerPrefs.GetInt("levelAmount", 0);
        level = PlayerPrefs.GetInt("level",0);
    }

    // Update is called once per frame
    void Update()
    {
        // The player object must carry AllEnemiesGone.
        allEnemiesGone = player.GetComponent<AllEnemiesGone>();
        // The body breaks on every path, so it runs at most once per frame.
        while(displayMessage == true)
        {
            timer -= Time.deltaTime;
            if(timer < 0)
            {
                textDisplay.text = "";
                displayMessage = false;
                break;
            }
            else{break;}
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (allEnemiesGone.enemiesActive == false && other.gameObject.tag == "Player")
        {
        // StartRun saving level 2 means exits at 2 and 1 save 1 and 0 and load random levels, and
        // the exit at 0 saves -1 and loads Trophy.
        PlayerPrefs.SetInt("level", level - 1);
        if(level == 0)
        {
            print("load trophy");
            SceneManager.LoadScene("Trophy");
        }
        else
        {
            // Integer Random.Range excludes its upper bound, hence the +1; scenes must be named
            // "1" up to levelAmount.
            level2Go = Random.Range(1,levelAmount + 1);
            print("loading next level");
            SceneManager.LoadScene(level2Go.ToString());
        }
        }
        if(allEnemiesGone.enemiesActive == true && other.gameObject.tag == "Player")
        {
            textDisplay.text = message;
            timer = timerAmount;
            displayMessage = true;
            print("text display");
        }
    }
}
