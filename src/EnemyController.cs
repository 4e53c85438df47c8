/*
 * Chases the player with a NavMeshAgent when within lookRadius, and on touching the player costs
 * one health and 500 score, both stored in PlayerPrefs. After a hit, timer blocks chasing and
 * further hits until hitTimer counts down from defaultTimer. speed reports whether the transform
 * moved this frame, which EnemyAnimation reads.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyController : MonoBehaviour
{
    private Transform target;
    NavMeshAgent agent;
    public float lookRadius = 10f;
    public bool speed;
    public float health;
    public float defaultTimer;
    private float hitTimer;
    public bool timer;
    public float score;
    public Animator animator;

    void Start()
    {
        // Clearing hasChanged here keeps the spawn placement from counting as movement on the
        // first frame.
        transform.hasChanged = false;
        hitTimer = defaultTimer;
        // PlayerManager sets its instance in Awake, which runs before Start.
        target = PlayerManager.instance.player.transform;
        agent = GetComponent<NavMeshAgent>();
        timer = false;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(target.position, transform.position);
        if(distance <= lookRadius && timer == false)
        {
            agent.SetDestination(target.position);
        }
        // Unity sets hasChanged whenever the transform is modified; resetting it makes the flag
        // mean moved since the last frame.
        if (transform.hasChanged) 
    {
        speed = true;
        transform.hasChanged = false; 
    }
    else
        {
            speed = false;
        }
        if(timer == true)
        {
            hitTimer -= Time.deltaTime;
            if(hitTimer < 0)
            {
                hitTimer = defaultTimer;
                timer = false;
            }
        }
    }

    void OnDrawGizmos() {
        
    }
    void OnTriggerEnter(Collider other)
    {
        print("you hit my battleship");
        if (other.gameObject.tag == "Player" && timer == false)
        {
        score = PlayerPrefs.GetFloat("score", 0);
        health = PlayerPrefs.GetFloat("health", 3);
        health -= 1;
        PlayerPrefs.SetFloat("health", health);
        timer = true;
        // A negative result is clamped back to zero by ScoreManger.
        PlayerPrefs.SetFloat("score", score - 500);
        }
    }

}
