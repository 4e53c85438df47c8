/*
 * Mirrors EnemyController's speed flag into the Animator's IsWalk bool every frame, so the walk
 * animation follows whether the enemy's transform changed that frame.
 */
using UnityEngine;

public class EnemyAnimation : MonoBehaviour
{
    public Animator animator;
    public EnemyController enemycontroller;
    public bool speed;
    void Start()
    {
        
    }

    void Update()
    {
        speed = enemycontroller.speed;
        if(speed)
        {
            animator.SetBool("IsWalk", true);
        }
        else
        {
            animator.SetBool("IsWalk", false);
        }
    }
} 
