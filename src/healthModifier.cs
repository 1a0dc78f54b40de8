/*
 * Tracks a building's health and mirrors it on a UI Image fill, and destroys the object three
 * levels up once health reaches zero; zombieBuildingDetector calls takeDamage.
 */
using UnityEngine;
using UnityEngine.UI;

public class healthModifier : MonoBehaviour
{
    public GameObject parentObject;
    public Image healthBar;
    public float healthAmount = 100.0f;
    public float healthDivisor = 100.0f;
    
    // Start is called before the first frame update
    void Start()
    {
        // Climbs three parents in turn; the hierarchy must be at least that deep or
        // transform.parent is null.
        parentObject = transform.parent.gameObject;
        parentObject = parentObject.transform.parent.gameObject;
        parentObject = parentObject.transform.parent.gameObject;
    }

    public void takeDamage(float dmgAmount)
    {
        healthAmount -= dmgAmount;
        if (healthAmount <= 0.0f)
        {
            Destroy(parentObject);
        }
        // Fill is health over healthDivisor, e.g. 70 / 100 = 0.7; Image clamps fillAmount to 0–1.
        healthBar.fillAmount = healthAmount / healthDivisor;
    }

    public void takeHealing(float healAmount)
    {
        // No upper cap, so health can exceed healthDivisor.
        healthAmount += healAmount;
        healthBar.fillAmount = healthAmount / healthDivisor;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
