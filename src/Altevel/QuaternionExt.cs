using UnityEngine;

/// <summary>
/// 2D rotation helpers: every rotation here is a turn about the z axis, counter-clockwise in
/// radians, where 0 leaves the up axis pointing along +y.
/// </summary>
public static class QuaternionExt
{
    public static Quaternion Quaternion2DFromRotation(float radians)
    {
        return Quaternion.Euler(0, 0, radians * Mathf.Rad2Deg);
    }

    public static void Quaternion2DFromRotation(ref Quaternion rotation, float radians)
    {
        rotation = Quaternion2DFromRotation(radians);
    }

    /// <summary>
    /// The rotated up axis: 90 degrees gives (-1, 0).
    /// </summary>
    public static Vector2 Quaternion2DGetUp(ref Quaternion rotation)
    {
        return rotation * Vector3.up;
    }

    /// <summary>
    /// Turns the rotation so that its up axis points along direction.
    /// </summary>
    public static void Quaternion2DLookRotation(ref Quaternion rotation, ref Vector2 direction)
    {
        float radians = Mathf.Atan2(direction.y, direction.x) - Mathf.PI / 2;
        rotation = Quaternion2DFromRotation(radians);
    }
}
