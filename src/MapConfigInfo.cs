/*
 * Singleton describing a grid laid in this object's local XY plane. GetPos turns a cell into the
 * world position of its centre, WorldToGrid projects a world point along world Z onto that plane
 * and turns it back into a cell, and IsPosEmpty checks a cell against the list of occupied cells.
 * In all three, and in the gizmo drawing, local x is scaled by grid_size_y and local y by
 * grid_size_x. OnDrawGizmos draws the lines in the editor when draw_grid is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapConfigInfo : SingletonMonoBehaviour<MapConfigInfo>
{
    protected override void Awake()
    {
        base.Awake();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public int map_size_x = 10;
    public int map_size_y = 10;

    public float grid_size_x = 1f;
    public float grid_size_y = 1f;
    public bool draw_grid = true;

    /// <summary>
    /// Occupied cells; duplicates are harmless since the lookup stops at the first match.
    /// </summary>
    public List<Vector2Int> notEmptyPoss = new List<Vector2Int>();

    public Vector2 GetPos(Vector2Int pos)
    {
        // Cell (2, 3) with both sizes 1 gives local (2.5, 3.5) before the transform.
        return transform.TransformPoint(new Vector2((pos.x + 0.5f) * grid_size_y, (pos.y + 0.5f) * grid_size_x));
    }

    public Vector2Int WorldToGrid(Vector3 pos)
    {
        // Visible in the Scene view for one second.
        Debug.DrawRay(pos, Vector3.forward * 1000 , Color.red, 1);
        // The plane passes through this object with its normal along -forward.
        Plane OPlan = new Plane(-transform.forward, transform.position);
        // Moving the origin to z = −1000 and casting along +Z keeps the grid plane ahead of the
        // ray for most placements.
        pos.z = -1000;
        Ray ray = new Ray(pos, Vector3.forward * 1000);
        float distance;
        if(OPlan.Raycast(ray, out distance))
        {
            Vector3 hitpoint = ray.GetPoint(distance);
            Vector2Int rPos=new Vector2Int() ;
            Vector3 rworldPos = transform.InverseTransformPoint(hitpoint);

            // The int cast truncates toward zero, so local −0.5 and 0.5 both map to 0, and the
            // result is not limited to map_size.
            rPos.x = (int)(rworldPos.x / grid_size_y);
            rPos.y = (int)(rworldPos.y / grid_size_x);
            return rPos;
        }
        else
        {
            // Thrown when the ray misses the plane, e.g. when the grid is edge-on to world Z.
            throw new ArgumentException();
        }
    }

    public bool IsPosEmpty(Vector2Int pos)
    {
        for(int i=0;i<notEmptyPoss.Count;i++)
        {
            if (notEmptyPoss[i].x == pos.x && notEmptyPoss[i].y == pos.y)
            {
                return false;
            }
        }
        return true;
    }

    void OnDrawGizmos()
    {
        if (draw_grid)
        {
            Gizmos.color = Color.white;
            // Uses <= so a 10-cell map draws 11 lines, closing the far edge.
            for (int x = 0; x <= map_size_x; x++)
            {
                Gizmos.DrawLine(
                    this.transform.TransformPoint(new Vector3(x * grid_size_y, 0)),
                    transform.TransformPoint(new Vector3(x * grid_size_y, grid_size_x * map_size_y))
                );
            }

            for (int y = 0; y <= map_size_y; y++)
            {
                Gizmos.DrawLine(
                    this.transform.TransformPoint(new Vector3(0, y * grid_size_x)),
                    transform.TransformPoint(new Vector3(grid_size_y * map_size_x, y * grid_size_x))
                );
            }
        }
    }
}
