/*
 * Steers a minion zombie: each frame it turns toward the world origin, or toward nearestBuilding
 * once its trigger meets one, and walks forward until a building collision sets Collided, which
 * zombieBuildingDetector clears again.
 */
using UnityEngine;

public class minionZombie : MonoBehaviour
{
    public GameObject nearestBuilding;
    public float boostSpeed = 1.5f;
    public float speed = 20f;
    public float rotationModifier = 360f;
    public bool Collided;

    void Update()
    {
        if (nearestBuilding == null)
        {
            Vector3 difference = new Vector3(0.0f, 0.0f, -0.1f) - transform.position;
            // Atan2 gives the heading to the target in degrees, e.g. a target straight above gives
            // 90.
            float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            // Subtracting the default 360 is a full turn and changes nothing; other values offset
            // the facing.
            Quaternion endRotation = Quaternion.AngleAxis(rotation_z - rotationModifier, Vector3.forward);
            // Slerp turns by deltaTime * speed of the remaining angle, e.g. 0.016 * 20 = 0.32 per
            // frame; Slerp clamps the factor at 1, which snaps.
            transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, Time.deltaTime * speed);
        } else
        {
            Vector3 difference = nearestBuilding.transform.position - transform.position;
            float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            Quaternion endRotation = Quaternion.AngleAxis(rotation_z - rotationModifier, Vector3.forward);
            transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, Time.deltaTime * speed);
        }
        if(Collided == false)
        {
            // Moves along local x, which the rotation aims at the target, at boostSpeed units per
            // second.
            transform.position += transform.right * boostSpeed * Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "building")
        {
            // The latest building to enter the trigger replaces any earlier target.
            nearestBuilding = col.gameObject;
        }
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "building")
        {
            // Only set true here; it stays true until zombieBuildingDetector resets it.
            Collided = true;
        }
    }
}
