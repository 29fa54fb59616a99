/*
 * Builds a rectangular board of floor cells under this object and tests whether a 2-by-2 block of
 * cells is free. Start is empty, so CreateGridStart must be called explicitly; it clones one cell
 * per column and row, numbers them from 1 row by row, stores each cell's column and row on its
 * GridState, and hangs an alternating tile under each cell. TaFilled reads placement states from
 * the gst list by ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateGrid : MonoBehaviour
{
    public List<GridState> gst = new List<GridState>();
    public List<Floor> floors = new List<Floor>();
    public Vector2 numberGrids;
    public Floor gs;
    public GameObject gridMapA;
    public GameObject gridMapB;
    public GemstoneController gc;

    private void Start()
    {
    }

    public void CreateGridStart()
    {
        int ID = 0;
        for (int r = 0; r < numberGrids.y; r++)
        {
            for (int c = 0; c < numberGrids.x; c++)
            {
                Floor g = Instantiate(gs, transform);
                g.transform.parent = transform;
                // Cells are one unit apart and centred on half units, so column 2, row 1 sits at
                // local (2.5, 0, 1.5).
                g.transform.localPosition = new Vector3(c + 0.5f, 0, r + 0.5f);
                g.transform.localRotation = Quaternion.identity;
                ID++;
                g.GetComponent<GridState>().ID = ID;
                g.GetComponent<GridState>().vv = new Vector2(c,r);
                print(g.transform.position);
                // Tile choice follows the running ID, not column plus row. With 3 columns, row 0
                // gets B, A, B and row 1 gets A, B, A; with an even column count, every row
                // repeats the same order.
                if (ID % 2 == 0)
                {
                    GameObject gridMap = Instantiate(gridMapA, transform);
                    gridMap.transform.parent = g.transform;
                    gridMap.transform.localPosition = new Vector3(0f, -0.49f, 0);
                }
                else
                {
                    GameObject gridMap = Instantiate(gridMapB, transform);
                    gridMap.transform.parent = g.transform;
                    gridMap.transform.localPosition = new Vector3(0f, -0.49f, 0);
                }
            }
        }
    }
    void Update()
    {

    }

    public bool TaFilled(int ID)
    {
        GridState.PlacementTileState empty = GridState.PlacementTileState.Empty;
        // The checked indexes are ID, ID-1, ID+x-1 and ID+x, a 2-by-2 block across two rows; with
        // x = 10 and ID 15 they are 14, 15, 24 and 25. The range test runs first, so an
        // out-of-range ID returns false before gst is read.
        if (ID > 0 && ID < numberGrids.x * (numberGrids.y - 1) && gst[ID].pts == empty && gst[ID - 1].pts == empty
           && gst[ID + (int)numberGrids.x - 1].pts == empty && gst[ID + (int)numberGrids.x].pts == empty)
        {
            return true;
        }
        return false;

    }

}
