/*
 * Fires a bullet from the spawn point when the left mouse button is pressed, then blocks firing
 * until timeBetweenFiring seconds have passed. Update refills the cooldown before checking input,
 * so canFire is the only state linking the two methods.
 */
using UnityEngine;

public class Arm : MonoBehaviour
{
    public Transform bulletSpawnPoint;
    public GameObject bulletPrefab;
    public float bulletSpeed;
    public bool canFire;
    private float timer;
    public float timeBetweenFiring;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(canFire == false)
        {
            timer += Time.deltaTime;
            if(timer > timeBetweenFiring)
            {
                canFire = true;
                timer = 0;
            }
        }
        bulletSpawn();
        
    }

public void bulletSpawn()
    {
        if(Input.GetMouseButtonDown(0) && canFire == true)
        {
            GameObject bullet = Instantiate(bulletPrefab,bulletSpawnPoint.position, bulletSpawnPoint.rotation);
            Rigidbody bulletRigidBody = bullet.GetComponent<Rigidbody>();

            // The bullet prefab must carry a Rigidbody; its velocity points along the spawn
            // point's forward axis at bulletSpeed.
            bulletRigidBody.velocity = bulletSpawnPoint.forward * bulletSpeed;

            canFire = false;

        }
    }
}
