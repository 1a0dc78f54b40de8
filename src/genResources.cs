/*
 * At startup places 11 randomly chosen resSpawn prefabs under this object, at random positions
 * snapped to half-unit steps.
 */
using UnityEngine;

public class genResources : MonoBehaviour
{
    public GameObject[] resSpawn;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < 11; i++)
        {
            // Truncating then halving snaps to 0.5 steps, e.g. 5.8 → 5 → 2.5, plus 0.25 gives
            // 2.75, a grid column; (int) truncates toward zero, so 0 comes up twice as often.
            float randomXPos = (int)(Random.Range(-14.0f, 14.0f)) / 2.0f + 0.25f;
            float randomYPos = (int)(Random.Range(-8.0f, 7.0f)) / 2.0f;

            Debug.Log(randomXPos.ToString() + " " + randomYPos.ToString());
            
            Vector3 spawnLocation;
            int randomSpawn = Random.Range(0, resSpawn.Length);

            spawnLocation = new Vector3(randomXPos, randomYPos, -0.1f);
            
            GameObject resObject = Instantiate(resSpawn[randomSpawn], transform);
            resObject.transform.position = spawnLocation;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
