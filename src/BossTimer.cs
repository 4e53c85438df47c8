/*
 * Survival countdown for the boss fight: once the judge's dialog is done, timer drops by frame
 * time and is shown after message as a whole number; below zero the End scene loads.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
public class BossTimer : MonoBehaviour
{
    public float timer;
    public TextMeshProUGUI timerDisplay;
    public string message;
    public GameObject judge;
    public JudgeDialog judgeDialog;
    public bool judgeDone;
    

    void Start()
    {
    judgeDialog = judge.GetComponent<JudgeDialog>();
    }

    // Update is called once per frame
    void Update()
    {
        judgeDone = judgeDialog.judgeDone;
        if(judgeDone)
        {
        timer -= Time.deltaTime;
        // N0 rounds, so 9.6 seconds left displays as 10.
        timerDisplay.text = message + " " + string.Format("{0:N0}", timer);
        }

        if(timer < 0)
        {
            print("you win woop woop!!!");
            SceneManager.LoadScene("End");
        }
        
    }
}
