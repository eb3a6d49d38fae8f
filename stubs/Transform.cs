// Stand-in for the Unity engine (UnityEngine): Transform, a real hierarchy of local positions,
// rotations and scales, with the matrix work done by System.Numerics.
using System.Collections.Generic;
using Matrix = System.Numerics.Matrix4x4;

namespace UnityEngine;

/// <summary>
/// Position, rotation and scale in the parent's space; the world values go through each
/// parent's scale, rotation and position, as in the engine.
/// </summary>
public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    private Quaternion rotationInParent = Quaternion.identity;
    private readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }

    public int childCount => children.Count;

    public Quaternion localRotation
    {
        get => rotationInParent;
        set => rotationInParent = value.normalized;
    }

    internal Matrix localToWorld => Matrix.CreateScale(localScale.sn) * Matrix.CreateFromQuaternion(rotationInParent.sn)
        * Matrix.CreateTranslation(localPosition.sn) * (parent is null ? Matrix.Identity : parent.localToWorld);

    public Vector3 position
    {
        get => Vector3.From(localToWorld.Translation);
        set
        {
            Matrix.Invert(parent is null ? Matrix.Identity : parent.localToWorld, out Matrix worldToParent);
            localPosition = Vector3.From(System.Numerics.Vector3.Transform(value.sn, worldToParent));
        }
    }

    public Quaternion rotation
    {
        get => parent is null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 eulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation = Quaternion.Euler(value);
    }

    public Vector3 localEulerAngles
    {
        get => localRotation.eulerAngles;
        set => localRotation = Quaternion.Euler(value);
    }

    public Vector3 up => rotation * Vector3.up;

    public Vector3 right => rotation * Vector3.right;

    public Vector3 forward => rotation * Vector3.forward;

    public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

    /// <summary>
    /// Keeps the world position and rotation, as the engine does by default.
    /// </summary>
    public void SetParent(Transform newParent)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = worldPosition;
        rotation = worldRotation;
    }

    public Transform GetChild(int index) => children[index];
}
