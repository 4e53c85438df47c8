/*
 * Gate to the boss scene. Once the Greg dialog has finished, touching the trigger compares saved
 * trophies and score with the required amounts; if both are met it loads Boss, otherwise it builds
 * messages saying how many more are needed and shows them for timerAmount seconds. Update reloads
 * the three saved values each frame and drives the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class BossLevel : MonoBehaviour
{
    public TextMeshProUGUI TrophyText;
    public TextMeshProUGUI ScoreText;
    public string gregChat;
    public string smessage;
    public string tmessage;
    public float trophyNum;
    public float trophyNeeded;
    public string trophyMessage;
    public float score;
    public float scoreNeeded;
    public string scoreMessage;
    public float timer;
    public float timerAmount;
    public bool timerSet;
    void Start()
    {
    smessage = "";
    tmessage = "";
    timerSet = false;
    }

    // Update is called once per frame
    void Update()
    {
    // The flag is stored as the string "true" or "false" because PlayerPrefs only holds ints,
    // floats and strings.
    gregChat = PlayerPrefs.GetString("gregChat", "false");
    trophyNum = PlayerPrefs.GetFloat("trophy", 0);
    score = PlayerPrefs.GetFloat("score", 0);
        if(timerSet == true && gregChat == "true")
        {
        timerGo();
        }
    }

    public void playerHit()
    {
        if(gregChat == "true" && timerSet == false)
        {
        if(trophyNum < trophyNeeded)
        {
            // "{0:n0}" gives a whole number with group separators; with trophyNeeded 3 and
            // trophyNum 1 the message ends in " 2 ".
            tmessage = trophyMessage + " " +  string.Format("{0:n0}",trophyNeeded - trophyNum) + " ";
        }
        if(score < scoreNeeded)
        {
            smessage = scoreMessage + " " + string.Format("{0:n0}", scoreNeeded - score) + " ";
        }
        // Boss loads only when neither message was set; timerSet then blocks repeated checks until
        // timerGo clears it.
        if(smessage == "" &&  tmessage == "")
        {
            SceneManager.LoadScene("Boss");
        }
        timerSet = true;
        timer = timerAmount;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && gregChat == "true")
        {
            playerHit();
        }
        
    }

    public void timerGo()
    {
        timer -= Time.deltaTime;
        ScoreText.text = smessage;
        TrophyText.text = tmessage;
        if(timer < 0)
        {
            TrophyText.text = "";
            ScoreText.text = "";
            timerSet = false;
        }
    }
}
