/*
 * Fills a 30-by-15 block of gridPiece copies under this object at startup, spaced 0.5 world units
 * apart.
 */
using UnityEngine;

public class GenerateGrid : MonoBehaviour
{
    public GameObject gridPiece;

    // Start is called before the first frame update
    void Start()
    {
        // Rows run y 3.5 down to -3.5 and columns x -7.25 to 7.25; half steps are exact in float,
        // so the counts don't drift.
        for(float i = 3.5f; i > -4; i -= 0.5f)
        {
            for (float j = -7.25f; j < 7.75; j += 0.5f)
            {
                GameObject gridPieceInstance = Instantiate(gridPiece, transform);
                gridPieceInstance.transform.position = new Vector3(j, i, -0.1f);
            }
        }
    }
}
