/*
 * Runs a fight against an Aqua clone. EnterRoom6 subscribes to player death, raises max health to
 * 200, heals the player and starts the level. StartLevelAsync removes any previous Aqua and wall
 * and makes sure a left door exists. It respawns the wall column after 0.2 s and the Aqua 2 s
 * after that, subscribing OnAquaDie. A player death heals the player and restarts the level.
 * Aqua's death removes the wall and stops listening for player death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room6Logic : MonoBehaviour
{
    private GameObject customPlayer;
    private HealthManager healthManager;
    private CustomPlayerDestroyer customPlayerDestroyer;

    private GameObject leftDoorPrefab;
    public GameObject customAquaPrefab;
    private Transform leftDoorPos;
    private Transform aquaPos;
    private Transform wallPos;
    private GameObject wallColumnPrefab;

    private GameObject aquaInst;
    private GameObject wallInst;
    private GameObject leftDoorInst;

    void Start()
    {
        customPlayer = GameObject.Find("CustomPlayer");
        healthManager = customPlayer.GetComponent<HealthManager>();
        customPlayerDestroyer = customPlayer.GetComponent<CustomPlayerDestroyer>();
        leftDoorPrefab = GameObject.Find("LeftDoor");
        leftDoorPos = transform.Find("LeftDoorPos");
        aquaPos = transform.Find("AquaPos");
        wallColumnPrefab = GameObject.Find("WallColumn");
        wallPos = transform.Find("WallPos");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator StartLevelAsync() 
    {
        Debug.Log("Starting level 6");
        if (aquaInst != null) 
        {
            Destroy(aquaInst);
        }
        // The left door is created once and kept across restarts.
        if (leftDoorInst == null) 
        {
            leftDoorInst = Instantiate(leftDoorPrefab, leftDoorPos.position, Quaternion.identity);
        }

        if (wallInst != null) 
        {
            Destroy(wallInst);
        }
        // Destroy takes effect at the end of the frame. After this wait, the destroyed wallInst
        // compares equal to null, so the check below creates a fresh column.
        yield return new WaitForSeconds(0.2f);
        

        if (wallInst == null) 
        {
            wallInst = Instantiate(wallColumnPrefab, wallPos.position, Quaternion.identity);
        }

        

        yield return new WaitForSeconds(2);
        aquaInst = Instantiate(customAquaPrefab, aquaPos.position, Quaternion.identity);
        CustomAquaDestroyer aquaDestroyer = aquaInst.GetComponent<CustomAquaDestroyer>();
        // Each newly spawned Aqua receives its own subscription.
        aquaDestroyer.Destroyed += OnAquaDie;
        
    }
    public void StartLevel() 
    {
        StartCoroutine(StartLevelAsync());
    }

    void OnPlayerDie() 
    {
        healthManager.SetHealth(healthManager.max_health);
        // The old Aqua is destroyed here, and StartLevelAsync checks for it again before spawning
        // a new one.
        if (aquaInst != null) 
        {
            Destroy(aquaInst);
        }
        StartLevel();
    }

    void OnAquaDie()
    {
        if (wallInst != null) 
        {
            Destroy(wallInst);
        }
        // After this, player deaths no longer restart the fight.
        customPlayerDestroyer.Destroyed -= OnPlayerDie;
        Debug.Log("You win!");
    }

    public void EnterRoom6() 
    {
        customPlayerDestroyer.Destroyed += OnPlayerDie;
        healthManager.max_health = 200f;
        healthManager.SetHealth(healthManager.max_health);
        StartLevel();
    }

}
