/*
 * Spawns a requested number of zombies, each a random prefab from zombieSpawn, placed outside the
 * built grid near one of four edges and parented under zombieParent; rounds calls spawnZombie for
 * every wave.
 */
using UnityEngine;

public class SpawnBehaviour : MonoBehaviour
{
    public GameObject[] zombieSpawn;
    public GameObject zombieParent;

    public void spawnZombie(int zombSpawns)
    {
        for(int i = 0; i < zombSpawns; i++)
        {
            Vector3 spawnLocation;
            // The integer Random.Range excludes its max, so edge is 0 to 3, one branch each.
            int edge = Random.Range(0, 4);
            int randomSpawn = Random.Range(0, zombieSpawn.Length);

            if (edge == 0)
            {
                spawnLocation = new Vector3(Random.Range(-10, 10), Random.Range(8, 6), -0.1f);
            } else if (edge == 1)
            {
                spawnLocation = new Vector3(Random.Range(-10, 10), Random.Range(-8, -6), -0.1f);
            } else if (edge == 2)
            {
                // Range(-10, -9) can only return -10, so this edge always spawns on x = -10; the
                // integer overloads make every coordinate a whole number.
                spawnLocation = new Vector3(Random.Range(-10, -9), Random.Range(-6, 6), -0.1f);
            } else
            {
                spawnLocation = new Vector3(Random.Range(10, 9), Random.Range(-6, 6), -0.1f);
            }

            GameObject zombieInstantiate = Instantiate(zombieSpawn[randomSpawn], zombieParent.transform);
            zombieInstantiate.transform.position = spawnLocation;
        }
    }
}
