/*
 * Door trigger that loads the scene named in sceneToLoad when an object tagged Player enters it;
 * other objects only log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    public string sceneToLoad;


    void OnTriggerEnter(Collider other)
    {
        print("Door hit");

        if (other.gameObject.tag == "Player") 
        {
            print("down the rabbit hole");
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
