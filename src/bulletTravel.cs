using UnityEngine;

public class bulletTravel : MonoBehaviour
{
    public float boostSpeed = 12.5f;
    public float bulletTime;

    // Start is called before the first frame update
    void Start()
    {
        // Spawn time; the bullet is destroyed once it is more than 2 seconds old.
        bulletTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.right * boostSpeed * Time.deltaTime;
        if (Time.time - bulletTime > 2.0f)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Each hit deals 5 damage and uses up the bullet.
        if (col.gameObject.tag == "Zombie") {
            col.gameObject.GetComponentInChildren<zombieHealth>().takeDamage(5.0f);
            Destroy(gameObject);
        }
    }
}
