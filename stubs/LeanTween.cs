// Stand-in for LeanTween (a tween library): alpha and scale tweens that advance with the player
// loop's scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    static readonly List<Func<bool>> tweens = new List<Func<bool>>();

    /// <summary>Tweens the alpha of the Graphic on the object, if it has one.</summary>
    public static void alpha(RectTransform rectTrans, float to, float time)
    {
        var graphic = rectTrans.GetComponent<Graphic>();
        if (graphic == null) return;
        float from = graphic.color.a;
        Add(time, k => graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, from + (to - from) * k));
    }

    public static void scale(GameObject gameObject, Vector3 to, float time)
    {
        var from = gameObject.transform.localScale;
        Add(time, k => gameObject.transform.localScale = from + (to - from) * k);
    }

    static void Add(float time, Action<float> apply)
    {
        float elapsed = 0;
        tweens.Add(() =>
        {
            elapsed += Time.deltaTime;
            apply(Math.Min(1, elapsed / time));
            return elapsed >= time;
        });
    }

    /// <summary>One frame of every running tween; finished ones drop out.</summary>
    internal static void Advance() => tweens.RemoveAll(step => step());
}
