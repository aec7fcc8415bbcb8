/*
 * Parameter bar whose maximum for the chosen stat comes from WeaponInfoManager.
 */
namespace Altevel
{
	public class GuiWeaponParameterBar : GuiParameterBar
	{
		public TypeOfStat Stat;

		protected override float GetMaxValue()
		{
			return Singleton<WeaponInfoManager>.Instance.GetMaxValue(Stat);
		}
	}
}
