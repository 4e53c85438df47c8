/*
 * Main menu buttons: start loads startScene, clearLoad wipes all PlayerPrefs keys such as health,
 * score, trophies, dialog flag and level counters, and quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public string startScene;

    void Start()
    {
    Cursor.visible = true;

    }

    public void startGame()
    {
        SceneManager.LoadScene(startScene);
    }
    public void clearLoad()
    {
        PlayerPrefs.DeleteAll();
    }
    public void quitGame()
    {
        Application.Quit();
    }

}
