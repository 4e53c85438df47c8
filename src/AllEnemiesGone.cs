using UnityEngine;

/// <summary>
/// Updates enemiesActive every frame from the count of objects tagged "Enemy"; NextLevel reads it.
/// </summary>
public class AllEnemiesGone : MonoBehaviour
{
    public GameObject[] enemies;
    public bool enemiesActive;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if(enemies.Length != 0)
        {
            enemiesActive = true;
        }
        else 
        {
            enemiesActive = false;
        }
        
    }
}
