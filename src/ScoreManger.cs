/*
 * Shows the saved score on a UI Text each frame and clamps it at zero, writing 0 back so later
 * subtractions start from zero rather than a negative value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManger : MonoBehaviour
{

     public Text scoreText;
     public float score;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        score = PlayerPrefs.GetFloat("score", 0);
        if(score <= 0)
        {
            score = 0;
            PlayerPrefs.SetFloat("score",  0);
        }
        scoreText.text = score.ToString();
    }
}
