using UnityEngine;

namespace Constraction;

/// <summary>
/// Lowers the active terrain within a radius around its object: on every frame while
/// canDeform is on, or as one crater at once.
/// </summary>
public class Deformer : MonoBehaviour
{
    [SerializeField]
    private float radius = 2;
    [SerializeField]
    private float depthPerSecond = 1;
    [SerializeField]
    private float craterDepth = 1;

    public bool canDeform;

    void Update()
    {
        if (canDeform)
        {
            Lower(depthPerSecond * Time.deltaTime);
        }
    }

    public void ScoopDeform()
    {
        Lower(craterDepth);
    }

    // Lowers each cell within the radius by the depth, in world units, down to 0.
    void Lower(float depth)
    {
        Terrain terrain = Terrain.activeTerrain;
        TerrainData data = terrain.terrainData;
        int last = data.heightmapResolution - 1;
        Vector3 place = transform.position - terrain.transform.position;
        place.y = 0;
        if (place.x < 0 || place.z < 0 || place.x > data.size.x || place.z > data.size.z)
        {
            return;
        }
        // Only the square around the radius, clipped to the map, can change.
        int left = (int)Mathf.Max(0, (place.x - radius) / data.size.x * last);
        int bottom = (int)Mathf.Max(0, (place.z - radius) / data.size.z * last);
        int right = (int)Mathf.Min(last, (place.x + radius) / data.size.x * last + 1);
        int top = (int)Mathf.Min(last, (place.z + radius) / data.size.z * last + 1);
        float[,] heights = data.GetHeights(left, bottom, right - left + 1, top - bottom + 1);
        for (int row = 0; row <= top - bottom; row++)
        {
            for (int column = 0; column <= right - left; column++)
            {
                Vector3 cell = new Vector3((left + column) * data.size.x / last, 0, (bottom + row) * data.size.z / last);
                if (Vector3.Distance(cell, place) <= radius)
                {
                    heights[row, column] = Mathf.Max(0, heights[row, column] - depth / data.size.y);
                }
            }
        }
        data.SetHeights(left, bottom, heights);
    }
}
