using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public static class RDGlobal
{
    /// <summary>
    /// The colour with r, g and b scaled by factor (above 1 lightens, below 1 darkens) and kept
    /// within 0..1; alpha stays the colour's own.
    /// </summary>
    public static Color Color_DarkenLight(Color color, float factor)
    {
        return Color_DarkenLight(color, factor, color.a);
    }

    /// <summary>
    /// As above, with alpha set to the given value.
    /// </summary>
    public static Color Color_DarkenLight(Color color, float factor, float alpha)
    {
        return new Color(
            Mathf.Clamp01(color.r * factor),
            Mathf.Clamp01(color.g * factor),
            Mathf.Clamp01(color.b * factor),
            alpha);
    }
}
