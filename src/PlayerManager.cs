/*
 * Exposes the player object through a static instance set in Awake, which EnemyController reads in
 * Start.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance;
    public GameObject player;
    void Awake()
    {
        instance = this;

    }
}
