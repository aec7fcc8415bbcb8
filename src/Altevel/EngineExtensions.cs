using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers called on engine types as if they were their members.
/// </summary>
public static class EngineExtensions
{
    /// <summary>
    /// Looks the component up on the first call and keeps it in the cache field.
    /// </summary>
    public static T GetComponent<T>(this Component component, ref T cache) where T : Component
    {
        if (cache == null)
        {
            cache = component.GetComponent<T>();
        }

        return cache;
    }

    public static T GetComponentInChildren<T>(this Component component, ref T cache, bool includeInactive) where T : Component
    {
        if (cache == null)
        {
            cache = component.GetComponentInChildren<T>(includeInactive);
        }

        return cache;
    }

    /// <summary>
    /// Like GetComponent(ref cache), but adds the component when the object has none.
    /// </summary>
    public static T GetOrAddComponent<T>(this Component component, ref T cache) where T : Component
    {
        if (component.GetComponent(ref cache) == null)
        {
            cache = component.gameObject.AddComponent<T>();
        }

        return cache;
    }

    /// <summary>
    /// The first component of T among the children (this object included) whose object has the given name.
    /// </summary>
    public static T GetComponentInChildrenByName<T>(this Component component, string name, bool includeInactive, bool ignoreCase) where T : Component
    {
        var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        foreach (var child in component.GetComponentsInChildren<T>(includeInactive))
        {
            if (string.Equals(child.name, name, comparison))
            {
                return child;
            }
        }

        return null;
    }

    public static Color SetA(this Color color, float a)
    {
        color.a = a;
        return color;
    }

    public static bool IsSameColor(this Color32 color, ref Color32 other)
    {
        return color.r == other.r && color.g == other.g && color.b == other.b && color.a == other.a;
    }

    /// <summary>
    /// Wraps the text in a rich-text colour tag.
    /// </summary>
    public static string Colorize(this string text, Color color)
    {
        Color32 c = color;
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}{3:X2}>{4}</color>", c.r, c.g, c.b, c.a, text);
    }

    /// <summary>
    /// Makes the graphic opaque, keeps it for visibleTime seconds, then fades it out over fadeTime.
    /// </summary>
    public static IEnumerator ShowCoroutine(this Graphic graphic, float visibleTime, float fadeTime)
    {
        graphic.color = graphic.color.SetA(1f);
        yield return new WaitForSeconds(visibleTime);

        for (var t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            graphic.color = graphic.color.SetA(1f - t / fadeTime);
            yield return null;
        }

        graphic.color = graphic.color.SetA(0f);
    }

    /// <summary>
    /// True for a prefab asset, which belongs to no scene.
    /// </summary>
    public static bool IsPrefab(this GameObject gameObject)
    {
        return !gameObject.scene.IsValid();
    }

    public static string ToStringInvariant(this object obj)
    {
        return Convert.ToString(obj, CultureInfo.InvariantCulture);
    }
}
