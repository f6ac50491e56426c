using System.Text.RegularExpressions;
using UnityEngine;

public static class Utilities
{
    public static void LogMS(System.DateTime start, System.DateTime stop, string label)
    {
        Debug.Log(label + ": " + (stop - start).TotalMilliseconds + " ms");
    }

    public static T GetRandom<T>(this T[] items)
    {
        return items[Random.Range(0, items.Length)];
    }

    /// <summary>
    /// The gain when value is applied to a trait that stands at current: the first gain is the value
    /// itself, and later ones shrink as the trait grows.
    /// </summary>
    public static float ChangeDecreasingRate(float current, float flex, float exponent, float multiplier, float value)
    {
        return value * Mathf.Pow(flex / (flex + multiplier * current), exponent);
    }

    /// <summary>
    /// The mouse in world units.
    /// </summary>
    public static Vector2 MousePosition
    {
        get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); }
    }

    /// <summary>
    /// The enum name with a space before every capital but the first: "TBoneSteak" gives "T Bone Steak".
    /// </summary>
    public static string ToStringSpaced(System.Enum value)
    {
        return Regex.Replace(value.ToString(), "(?<!^)([A-Z])", " $1");
    }
}
