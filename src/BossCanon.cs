/*
 * Boss turret that keeps facing the player and, once the judge's dialog has finished, fires one
 * bullet every timeBetweenFiring seconds. Update accumulates time, and when the interval passes it
 * sets canFire and calls bulletSpawn, which launches the bullet and clears canFire again.
 */
using UnityEngine;

public class BossCanon : MonoBehaviour

{
    public GameObject player;
    public Transform bulletSpawnPoint;
    public GameObject bulletPrefab;
    public float bulletSpeed;
    public bool canFire;
    private float timer;
    public float timeBetweenFiring;
    public GameObject judge;
    public JudgeDialog judgeDialog;
  
    void Start()
    {
    // The judge object must carry a JudgeDialog; its judgeDone flag gates firing.
    judgeDialog = judge.GetComponent<JudgeDialog>();
    }

    // Update is called once per frame
    void Update()
    {
        // Turning every frame, even before the dialog ends, keeps the forward axis aimed at the
        // player when the first shot fires.
        transform.LookAt(player.transform);
        if(canFire == false && judgeDialog.judgeDone == true)
        {
            timer += Time.deltaTime;
            if(timer > timeBetweenFiring)
            {
                canFire = true;
                timer = 0;
                bulletSpawn();
            }
        }
        
    }

public void bulletSpawn()
    {
        if(canFire == true)
        {
            GameObject bullet = Instantiate(bulletPrefab,bulletSpawnPoint.position, bulletSpawnPoint.rotation);
            Rigidbody bulletRigidBody = bullet.GetComponent<Rigidbody>();

            bulletRigidBody.velocity = bulletSpawnPoint.forward * bulletSpeed;

            canFire = false;

        }
    }
}
