/*
 * Runs zombie waves: 5 at start, then once no Zombie-tagged object is left it advances the round,
 * waits 5 seconds and spawns 5 × round zombies.
 */
using UnityEngine;

public class rounds : MonoBehaviour
{
    public int round = 1;
    public int remainingZombies;
    public GameObject zombieParent;
    public float roundPrepTime;
    public bool roundPrep;

    // Start is called before the first frame update
    void Start()
    {
        zombieParent.GetComponent<SpawnBehaviour>().spawnZombie(5);
    }

    // Update is called once per frame
    void Update()
    {
        // roundPrep keeps the round from advancing again on every frame of the wait.
        if(GameObject.FindGameObjectsWithTag("Zombie").Length == 0 && !roundPrep)
        {
            round += 1;
            roundPrepTime = Time.time;
            roundPrep = true;
        }

        if(roundPrep && Time.time - roundPrepTime >= 5.0f)
        {
            // e.g. round 2 spawns 10 and round 3 spawns 15.
            zombieParent.GetComponent<SpawnBehaviour>().spawnZombie(5 * round);
            roundPrep = false;
        }
    }
}
