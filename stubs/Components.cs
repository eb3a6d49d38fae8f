// Stand-in for the Unity engine (UnityEngine): bodies, colliders, raycast, materials, sound,
// particles, camera, terrain. Nothing simulates physics, draws or sounds.
using System;
using System.Linq;
using SN = System.Numerics;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
}

public class Collider : Component
{
    public bool enabled = true;
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
}

public struct RaycastHit
{
    public Transform transform;
}

public static class Physics
{
    /// <summary>
    /// Finds the nearest enabled box collider, on an active object of the mask's layers, that
    /// the ray meets within maxDistance. Boxes do not turn or scale with their transform.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit();
        float nearest = maxDistance;
        SN.Vector3 way = direction.normalized.sn;
        foreach (BoxCollider box in EngineHost.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
            .SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled))
        {
            // The box lies along the world's axes; low and high are the distances to its faces.
            Vector3 middle = box.transform.position + box.center - origin;
            SN.Vector3 low = (middle - 0.5f * box.size).sn / way;
            SN.Vector3 high = (middle + 0.5f * box.size).sn / way;
            SN.Vector3 enters = SN.Vector3.Min(low, high);
            SN.Vector3 exits = SN.Vector3.Max(low, high);
            float enter = Math.Max(0, Math.Max(enters.X, Math.Max(enters.Y, enters.Z)));
            float exit = Math.Min(exits.X, Math.Min(exits.Y, exits.Z));
            if (enter <= exit && enter <= nearest)
            {
                nearest = enter;
                hitInfo.transform = box.transform;
            }
        }
        return hitInfo.transform is not null;
    }
}

public class Material : Object
{
    public Vector2 mainTextureOffset;
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class Camera : Behaviour
{
    public static Camera main => FindObjectOfType<Camera>();
}

public class Terrain : Behaviour
{
    public TerrainData terrainData;

    public static Terrain activeTerrain => FindObjectOfType<Terrain>();
}

/// <summary>
/// The terrain's height map: heights from 0 to 1 of size.y, by row (along z) and column
/// (along x), over size.x and size.z.
/// </summary>
public class TerrainData : Object
{
    private float[,] heights = new float[0, 0];
    public Vector3 size;

    public int heightmapResolution
    {
        get => heights.GetLength(0);
        set => heights = new float[value, value];
    }

    public float[,] GetHeights(int xBase, int yBase, int width, int height)
    {
        float[,] part = new float[height, width];
        for (int row = 0; row < height; row++)
        {
            for (int column = 0; column < width; column++)
            {
                part[row, column] = heights[yBase + row, xBase + column];
            }
        }
        return part;
    }

    public void SetHeights(int xBase, int yBase, float[,] part)
    {
        for (int row = 0; row < part.GetLength(0); row++)
        {
            for (int column = 0; column < part.GetLength(1); column++)
            {
                heights[yBase + row, xBase + column] = part[row, column];
            }
        }
    }
}
