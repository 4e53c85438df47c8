/*
 * Spawns the boss's minions at two fixed points, left on one countdown and right on another, but
 * only after the judge's dialog reports judgeDone. Both timers start at their configured amounts.
 */
using UnityEngine;

public class BossEnemy : MonoBehaviour
{
    public GameObject bossEnemy;
    public Vector3 spawnPointLeft;
    public Vector3 spawnPointRight;
    public float timer;
    public float timerAmount;
    public float timer2;
    public float timerAmount2;
    public GameObject judge;
    public JudgeDialog judgeDialog;

    void Start()
    {
    timer = timerAmount;
    timer2 = timerAmount2;

    }

    // Update is called once per frame
    void Update()
    {
    // The judge object must carry a JudgeDialog.
    judgeDialog = judge.GetComponent<JudgeDialog>();
    // Each pass lowers the left timer; only when it has not expired does the right timer count
    // down, and the loop runs again after any spawn, so a frame ends at the first pass where
    // neither timer expires.
    while(judgeDialog.judgeDone)
    {
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            spawn();
            timer = timerAmount;
        }
        else
        {
            timer2 -= Time.deltaTime;
            if(timer2 < 0)
            {
            spawn2();
            timer2 = timerAmount2;
            }
            else
            {
            break;
            }
        }
    }
    }

    public void spawn()
    {
        print("enemy spawned");
        Instantiate(bossEnemy, spawnPointLeft, Quaternion.identity);
    }

    public void spawn2()
    {
        print("enemy spawned");
        Instantiate(bossEnemy, spawnPointRight, Quaternion.identity);
    }
}
