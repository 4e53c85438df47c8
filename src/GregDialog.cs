/*
 * Plays an intro dialog once per save: each sentence is typed letter by letter, a press-space
 * prompt appears when it is complete, and Space advances. After the last sentence it saves
 * gregChat as "true", which stops this dialog from running again and enables BossLevel's trigger.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GregDialog : MonoBehaviour
{
    public TextMeshProUGUI textDisplay;
    public string[] sentences;
    /// <summary>
    /// Position in sentences; starts at 0 and only increases.
    /// </summary>
    private int index;
    private string gregChat;
    public float typingSpeed;
    public bool continueText = false;
    public GameObject pressSpace;
   
   /// <summary>
   /// Appends one character every typingSpeed seconds.
   /// </summary>
   IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            textDisplay.text += letter;
            yield return new WaitForSeconds(typingSpeed);

        }
    }



    void Start()
    {
    gregChat = PlayerPrefs.GetString("gregChat", "false");
    if(gregChat != "true")
    {
        StartCoroutine(Type());
    }
    continueText = false;
    }

    public void NextSentence()
    {
        gregChat = PlayerPrefs.GetString("gregChat", "false");
        if(gregChat != "true")
        {
        pressSpace.SetActive(false);
        continueText = false;
        // With 3 sentences, the third Space press comes at index 2 and ends the dialog instead of
        // typing more.
        if(index < sentences.Length - 1)
        {
            index++;
            // Type only appends, so the text is cleared before each new sentence.
            textDisplay.text = "";
            StartCoroutine(Type());
        }
        else
        {
            textDisplay.text = "";
            pressSpace.SetActive(false);
            continueText = false;
            // Once saved, Start, Update and NextSentence all skip their work, even in later
            // sessions, until Menu's clearLoad deletes the keys.
            PlayerPrefs.SetString("gregChat", "true");
        }

        }
    }
    
private void Update() {
    gregChat = PlayerPrefs.GetString("gregChat", "false");
    if(gregChat != "true")
    {
    // Completion is detected by comparing the whole displayed text to the current sentence.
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
}
