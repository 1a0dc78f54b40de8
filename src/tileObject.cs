/*
 * Marks a tile occupied once a building-tagged collider stays in its trigger; moveToMouse checks
 * hasBuilding.
 */
using UnityEngine;

public class tileObject : MonoBehaviour
{
    public bool hasBuilding = false;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "building" )
        {
            hasBuilding = true;
        }    
    }
}
