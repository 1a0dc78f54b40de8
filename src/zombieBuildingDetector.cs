/*
 * Lets a minion's detector child attack the first building it stays on, taking atkAmount from that
 * building's healthModifier every half second, and sets the minion walking again through
 * minionZombie.Collided.
 */
using UnityEngine;

public class zombieBuildingDetector : MonoBehaviour
{
    public GameObject buildingToAttack;
    public float atkAmount = 10.0f;
    /// <summary>
    /// Must carry a minionZombie component.
    /// </summary>
    public GameObject zombieParent;
    /// <summary>
    /// Starting at 4 delays the first hit until Time.time reaches 4.5.
    /// </summary>
    public float lastAtk = 4.0f;
    public bool buildingDetected;

    void Start()
    {

    }

    void Update()
    {
        if(buildingDetected && buildingToAttack != null)
        {
            // e.g. at 10 damage per hit a 100-health building falls after 10 hits, 5 seconds.
            if(Time.time - lastAtk >= 0.5f)
            {
                buildingToAttack.GetComponentInChildren<healthModifier>().takeDamage(atkAmount);
                // Checked after the damage is applied, so walking resumes once one hit or less
                // is left, one hit before destruction.
                if (buildingToAttack.GetComponentInChildren<healthModifier>().healthAmount - atkAmount <= 0.0f)
                {
                    zombieParent.GetComponent<minionZombie>().Collided = false;
                }
                lastAtk = Time.time;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Keeps the first building; another is taken only after that one is destroyed.
        if (col.gameObject.tag == "building" && buildingToAttack == null)
        {
            buildingToAttack = col.gameObject;
            buildingDetected = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any trigger, whatever it is, restarts the minion's walk.
        zombieParent.GetComponent<minionZombie>().Collided = false;
    }
}
