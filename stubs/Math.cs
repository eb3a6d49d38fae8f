// Stand-in for the Unity engine (UnityEngine): Vector2, Vector3, Quaternion, Mathf and Color, with
// the quaternion work done by System.Numerics.
using System;
using SN = System.Numerics;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x;
    public float y = y;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x;
    public float y = y;
    public float z = z;

    public static Vector3 zero => new Vector3(0, 0, 0);

    public static Vector3 one => new Vector3(1, 1, 1);

    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 down => new Vector3(0, -1, 0);

    public static Vector3 right => new Vector3(1, 0, 0);

    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => (float)Math.Sqrt(Dot(this, this));

    /// <summary>
    /// For a zero vector this divides by zero and gives NaN parts, unlike Unity, whose normalized
    /// gives the zero vector when the length is too small.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);

    internal SN.Vector3 sn => new SN.Vector3(x, y, z);

    internal static Vector3 From(SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 operator *(float d, Vector3 a) => a * d;

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) => From(SN.Vector3.Cross(a.sn, b.sn));

    public static float Angle(Vector3 from, Vector3 to)
    {
        float lengths = from.magnitude * to.magnitude;
        return lengths == 0 ? 0 : (float)Math.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1, 1)) * Mathf.Rad2Deg;
    }
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x;
    public float y = y;
    public float z = z;
    public float w = w;

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    internal SN.Quaternion sn => new SN.Quaternion(x, y, z, w);

    internal static Quaternion From(SN.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

    /// <summary>
    /// System.Numerics turns a zero quaternion into NaN parts, unlike Unity, which gives identity
    /// when the length is too small; Transform.localRotation sends every value it is set to through
    /// this.
    /// </summary>
    public Quaternion normalized => From(SN.Quaternion.Normalize(sn));

    public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.sn * b.sn);

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(SN.Vector3.Transform(point.sn, rotation.sn));

    public static Quaternion AngleAxis(float angle, Vector3 axis) => From(SN.Quaternion.CreateFromAxisAngle(axis.normalized.sn, angle * Mathf.Deg2Rad));

    /// <summary>
    /// Turns about Z, then X, then Y, as the engine does.
    /// </summary>
    public static Quaternion Euler(Vector3 euler) => AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);

    public static Quaternion Inverse(Quaternion rotation) => From(SN.Quaternion.Inverse(rotation.sn));

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(SN.Quaternion.Slerp(a.sn, b.sn, Mathf.Clamp(t, 0, 1)));

    /// <summary>
    /// The angles that Euler turns by, each from 0 to 360.
    /// </summary>
    public Vector3 eulerAngles => new Vector3(
        Degrees(Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
        Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
        Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

    private static float Degrees(double radians)
    {
        float degrees = (float)radians * Mathf.Rad2Deg % 360;
        return degrees < 0 ? degrees + 360 : degrees;
    }
}

public static class Mathf
{
    public const float Deg2Rad = (float)(Math.PI / 180);
    public const float Rad2Deg = (float)(180 / Math.PI);

    public static float Min(float a, float b) => Math.Min(a, b);

    public static float Max(float a, float b) => Math.Max(a, b);

    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}

public struct Color(float r, float g, float b, float a = 1)
{
    public float r = r;
    public float g = g;
    public float b = b;
    public float a = a;

    public static Color white => new Color(1, 1, 1);

    public static Color gray => new Color(0.5f, 0.5f, 0.5f);

    public static Color red => new Color(1, 0, 0);
}
