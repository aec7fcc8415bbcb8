/*
 * Faces the target directly, adding no heading offset.
 */
namespace Altevel
{
    public class StraightRotator : RotatorBase
    {
        protected override float RotationFunction(float speed)
        {
            return 0;
        }
    }
}
