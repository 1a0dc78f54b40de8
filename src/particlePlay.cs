/*
 * Plays the ParticleSystem on pe once, then about a second later destroys pe and this object;
 * moveToMouse calls playEffect on each building's smoke.
 */
using UnityEngine;

public class particlePlay : MonoBehaviour
{
    public GameObject pe;
    bool willDelete;
    float timetoDelete;

    public void playEffect()
    {
        pe.GetComponent<ParticleSystem>().Play();
        willDelete = true;
        timetoDelete = Time.time;

        Debug.Log(gameObject.transform.parent.name);
    }

    private void FixedUpdate()
    {
        // Checked in FixedUpdate, so removal can trail the one-second mark by up to a fixed step.
        if(willDelete == true && Time.time - timetoDelete >= 1.0f)
        {
            Destroy(pe);
            Destroy(gameObject);
        }
    }
}
