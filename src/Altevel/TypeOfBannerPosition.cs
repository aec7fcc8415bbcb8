/*
 * Three banner placements: Top is 0, Center 1, Bottom 2.
 */
namespace Altevel
{
    public enum TypeOfBannerPosition
    {
        Top,
        Center,
        Bottom
    }
}
