/*
 * Holds a zombie's health; bulletTravel hits call takeDamage, and at zero or below this object is
 * destroyed.
 */
using UnityEngine;

public class zombieHealth : MonoBehaviour
{
    public float healthAmount = 20.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void takeDamage(float dmgAmount)
    {
        healthAmount -= dmgAmount;
        // e.g. 20 health takes four 5-point bullet hits.
        if(healthAmount <= 0.0f)
        {
            Destroy(gameObject);
        }
    }

    public void takeHealing(float healAmount)
    {
        healthAmount += healAmount;
    }
}
