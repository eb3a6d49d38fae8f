// Replacement for DOTween (DG.Tweening), the tween asset: the local rotation tween that the
// scripts start, run by a hidden behaviour as frames pass.
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    /// <summary>
    /// Turns the local rotation to the end angles over duration seconds, the shortest way.
    /// </summary>
    public static void DOLocalRotate(this Transform target, Vector3 endValue, float duration)
    {
        Tween tween = new GameObject("[DOTween]").AddComponent<Tween>();
        (tween.target, tween.from, tween.to, tween.duration) = (target, target.localRotation, Quaternion.Euler(endValue), duration);
    }
}

/// <summary>
/// The hidden behaviour that moves one tween on each frame until it is done.
/// </summary>
internal class Tween : MonoBehaviour
{
    internal Transform target;
    internal Quaternion from;
    internal Quaternion to;
    internal float duration;
    private float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        target.localRotation = Quaternion.Slerp(from, to, elapsed / duration);
        gameObject.SetActive(elapsed < duration);
    }
}
