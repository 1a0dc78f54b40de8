/*
 * Aims a tower at the first zombie that enters or stays in its trigger and fires copies of bullet
 * at it every fireRate seconds, parented under the ProjectileParent-tagged object. The target is
 * held until destroyed, when Unity's null check reports it gone and a new zombie can be picked.
 */
using UnityEngine;

public class watchTowerShoot : MonoBehaviour
{
    public GameObject nearestZombie;
    public float gunSpeed = 0.2f;
    public GameObject bullet;
    public GameObject projectileParent;
    /// <summary>
    /// Starting at 5 means no shot before Time.time reaches 5.1, since 5.1 - 5 = 0.1 = fireRate.
    /// </summary>
    public float timeLastFired = 5.0f;
    public float fireRate = 0.1f;
    public bool enemyDetected = false;

    // Start is called before the first frame update
    void Start()
    {
        projectileParent = GameObject.FindGameObjectWithTag("ProjectileParent");
    }

    // Update is called once per frame
    void Update()
    {
        if (nearestZombie != null)
        {
            Vector3 diff = nearestZombie.transform.position - transform.position;
            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            // No offset, so local x points at the target, the direction bulletTravel moves along
            // once the rotation is copied to the bullet.
            transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);

            Debug.Log((Time.time - timeLastFired));
            if (Time.time - timeLastFired >= fireRate)
            {
                GameObject sBullet = Instantiate(bullet, projectileParent.transform);
                sBullet.transform.position = transform.position;
                // The bullet inherits the tower's aim at the moment of firing.
                sBullet.transform.rotation = transform.rotation;
                timeLastFired = Time.time;
                enemyDetected = false;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Zombie" && nearestZombie == null)
        {
            nearestZombie = col.gameObject;
            enemyDetected = true;
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Also catches a zombie already in range when the last target dies, since Enter won't fire
        // again for it.
        if (col.gameObject.tag == "Zombie" && nearestZombie == null)
        {
            nearestZombie = col.gameObject;
            enemyDetected = true;
        }
    }
}
