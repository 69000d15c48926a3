/*
 * Easing helpers that reshape a 0 to 1 value before Mathf.Lerp: sine eases out, cosine eases in,
 * and smoothstep eases both ways.
 */
using UnityEngine;

public static class MathUtilities
{
    public static float Sinerp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, Mathf.Sin((value * Mathf.PI) * 0.5f));
    }

    public static float Coserp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, 1.0f - Mathf.Cos((value * Mathf.PI) * 0.5f));
    }

    public static float CoSinLerp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
    }
}
