/*
 * Steers a tank zombie like minionZombie, turning toward the origin or toward nearestBuilding if
 * one is assigned and walking forward, but it stops for good once its trigger touches anything
 * that is not another zombie or a detector.
 */
using UnityEngine;

public class tankZombie : MonoBehaviour
{
    public GameObject nearestBuilding;
    /// <summary>
    /// Half the minion's default pace: 0.75 units per second.
    /// </summary>
    public float boostSpeed = 0.75f;
    public float speed = 20f;
    public float rotationModifier = 360f;
    public bool Collided;

    // Update is called once per frame
    void Update()
    {
        if (nearestBuilding == null)
        {
            // With no building assigned the tank heads for the world origin.
            Vector3 difference = new Vector3(0.0f, 0.0f, -0.1f) - transform.position;
            float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            Quaternion endRotation = Quaternion.AngleAxis(rotation_z - rotationModifier, Vector3.forward);
            transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, Time.deltaTime * speed);
        }
        else
        {
            Vector3 difference = nearestBuilding.transform.position - transform.position;
            float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            Quaternion endRotation = Quaternion.AngleAxis(rotation_z - rotationModifier, Vector3.forward);
            transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, Time.deltaTime * speed);
        }
        // Nothing in this class clears Collided, so once stopped the tank stays put while its
        // turning still runs.
        if (Collided == false)
        {
            transform.position += transform.right * boostSpeed * Time.deltaTime;
        }
    }

    public void buildingDetected()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // These names rely on Unity's "(Clone)" suffix on instantiated prefabs, so renaming a
        // prefab changes what is filtered. A minion's trigger is its Detector child.
        if (col.gameObject.name == "MinionZombie(Clone)" || col.gameObject.name == "TankZombie(Clone)" || col.gameObject.name == "BossZombie(Clone)" || col.GetComponent<zombieBuildingDetector>() != null)
        {
            // Skipping other zombies and their detectors keeps tanks from halting on each other.
            return;
        }
        Debug.Log(col.gameObject.name + " : " +gameObject.name + " : " + Time.time);
        // Any other collider touched stops movement, whatever its tag.
        Collided = true;
    }
}
