/*
 * An explosive bullet type with no behaviour of its own beyond the base explosion.
 */
namespace Altevel
{
	public class CannonBullet : ExplosiveBulletComponent
	{
		
	}
}
