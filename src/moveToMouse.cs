/*
 * Drives building placement: this object follows the mouse, its trigger picks and highlights the
 * tile beneath it, and holding the left button drops the selected building on that tile if the
 * tile has none. The four *Selected methods switch between mine, tower, wall and the plain cursor,
 * which places nothing. Each building is parented under buildings, its tile is flagged through
 * tileObject.hasBuilding, and a smoke effect driven by particlePlay is attached to it.
 */
using UnityEngine;

public class moveToMouse : MonoBehaviour
{
    /// <summary>
    /// Parent of every placed building.
    /// </summary>
    public GameObject buildings;
    public GameObject mine;
    public GameObject tower;
    public GameObject wall;
    /// <summary>
    /// Tile highlighted and targeted for placement; null when the cursor is over no tile or over
    /// another collider.
    /// </summary>
    public GameObject currentTile;
    public GameObject smokePlace;
    public bool mineSlc = false;
    public bool towerSlc = false;
    public bool wallSlc = false;
    /// <summary>
    /// Starts in cursor mode, so nothing is placed until a building is selected.
    /// </summary>
    public bool cursorSlc = true;

    // Update is called once per frame
    void Update()
    {
        // Z is fixed at -0.1, the depth used for grid pieces, buildings and zombies.
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(point.x, point.y, -0.1f);

        // Holding the button keeps placing, so dragging fills each free tile passed over; the
        // hasBuilding check stops a second building on the same tile.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            if (!cursorSlc)
            {
                if (currentTile != null && !currentTile.GetComponent<tileObject>().hasBuilding)
                {
                    GameObject instantiatedBuilding;
                    if (mineSlc == true)
                    {
                        instantiatedBuilding = Instantiate(mine, buildings.transform);
                    } else if (towerSlc == true)
                    {
                        instantiatedBuilding = Instantiate(tower, buildings.transform);
                    } else
                    {
                        // Wall is the fallback whenever neither the mine nor the tower flag is
                        // set.
                        instantiatedBuilding = Instantiate(wall, buildings.transform);
                    }
                    // Snaps to the tile centre, not to the mouse point.
                    instantiatedBuilding.transform.position = new Vector3(currentTile.transform.position.x, currentTile.transform.position.y, -0.1f);
                    // Flagged at once so the following frames of a held click skip this tile.
                    currentTile.GetComponent<tileObject>().hasBuilding = true;

                    GameObject smokeObject = Instantiate(smokePlace, instantiatedBuilding.transform);
                    // At z -2 the smoke sits in front of the -0.1 layer.
                    smokeObject.transform.position = new Vector3(currentTile.transform.position.x, currentTile.transform.position.y, -2.0f);
                    // particlePlay removes the smoke about a second later.
                    smokeObject.GetComponent<particlePlay>().playEffect();
                }
            }
        }
    }

    /// <summary>
    /// Each selector sets exactly one of the four flags true.
    /// </summary>
    public void wallSelected()
    {
        mineSlc = false;
        towerSlc = false;
        cursorSlc = false;
        wallSlc = true;
    }

    public void mineSelected()
    {
        mineSlc = true;
        towerSlc = false;
        cursorSlc = false;
        wallSlc = false;
    }

    public void towerSelected()
    {
        mineSlc = false;
        towerSlc = true;
        cursorSlc = false;
        wallSlc = false;
    }

    public void cursorSelected()
    {
        mineSlc = false;
        towerSlc = false;
        cursorSlc = true;
        wallSlc = false;
    }

    /// <summary>
    /// The highlight is the first child's SpriteRenderer; entering a new tile moves it from the old
    /// tile, and re-entering the current tile does nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "TileBuilder")
        {
            if (currentTile == null)
            {
                col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                currentTile = col.gameObject;
                return;
            } else if(col.gameObject == currentTile)
            {
                return;
            }

            if (currentTile != null)
            {
                currentTile.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                currentTile = col.gameObject;
                col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                return;
            }
        } else
        {
            if(currentTile != null)
            {
                // Touching any non-tile collider drops the highlight and the target tile.
                currentTile.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                currentTile = null;
            }
        }
    }

    /// <summary>
    /// Repeats the enter logic every physics step, so with several tiles under the cursor each call
    /// switches to the tile it reports.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "TileBuilder")
        {
            if (currentTile == null)
            {
                col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                currentTile = col.gameObject;
                return;
            } else if(col.gameObject == currentTile)
            {
                return;
            }

            if (currentTile != null)
            {
                currentTile.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                currentTile = col.gameObject;
                col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                return;
            }
        } else
        {
            if (currentTile != null)
            {
                // Colliders tagged colliderIgnore keep the highlight; any other tag, including
                // noPlace, clears it so nothing is placed there.
                if (col.gameObject.tag != "colliderIgnore" || col.gameObject.tag == "noPlace")
                {
                    currentTile.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    currentTile = null;
                }
            }
        }
    }
}
