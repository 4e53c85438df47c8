/*
 * Typed dialog for the judge before the boss fight, with the same letter-by-letter and
 * Space-to-advance flow as GregDialog but no saved flag, so it plays every time the scene loads.
 * Dismissing the last sentence sets judgeDone, which BossCanon, BossEnemy and BossTimer poll to
 * start the fight.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class JudgeDialog : MonoBehaviour
{
    public TextMeshProUGUI textDisplay;
    public string[] sentences;
    private int index;
    public float typingSpeed;
    public bool continueText = false;
    public GameObject pressSpace;
    public bool judgeDone;
   
   IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            textDisplay.text += letter;
            yield return new WaitForSeconds(typingSpeed);

        }
    }

    public void NextSentence()
    {
        pressSpace.SetActive(false);
        continueText = false;
        if(index < sentences.Length - 1)
        {
            index++;
            textDisplay.text = "";
            StartCoroutine(Type());
        }
        else
        {
            textDisplay.text = "";
            pressSpace.SetActive(false);
            continueText = false;
            judgeDone = true;
        }

    }

    void Start()
    {
    StartCoroutine(Type());
    // Reset here so a value saved in the scene cannot start the fight before the dialog ends.
    judgeDone = false;
    }

    // Update is called once per frame

private void Update() {
    if(textDisplay.text == sentences[index])
    {
        pressSpace.SetActive(true);
        continueText = true;
    }
    if(continueText == true && Input.GetKeyDown(KeyCode.Space))
    {
        NextSentence();
    }
}
}
