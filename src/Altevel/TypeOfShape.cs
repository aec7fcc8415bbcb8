namespace Altevel
{
    /// <summary>
    /// The area a spawner places its mobs in: a rectangle or an ellipse outline of its Size around
    /// it, or the edge of the camera view.
    /// </summary>
    public enum TypeOfShape
    {
        Rect,
        Ellipse,
        Camera
    }
}
