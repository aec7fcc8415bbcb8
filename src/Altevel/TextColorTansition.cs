namespace Altevel
{
    /// <summary>
    /// Which pointer states tint a TextToggle's label: none, hover, press, or both.
    /// </summary>
    public enum TextColorTansition
    {
        None,
        Higlight,
        Pressed,
        All
    }
}
