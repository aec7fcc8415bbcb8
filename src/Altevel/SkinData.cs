/*
 * Serializable description of one skin: its store id, the weapon it equips and six stat bonuses
 * given in percent.
 */
using UnityEngine;

namespace Altevel
{
	[System.Serializable]
	public class SkinData
	{
		public string MarketId;
		public ESkinType Skin;
		public TypeOfWeapon WeaponType = TypeOfWeapon._WeaponGun;

		public SkinCoefficient Health = new SkinCoefficient(TypeOfStat.Health, 0);
		public SkinCoefficient Speed = new SkinCoefficient(TypeOfStat.Speed, 0);
		public SkinCoefficient Luck = new SkinCoefficient(TypeOfStat.Fortune, 0);
		public SkinCoefficient Damage = new SkinCoefficient(TypeOfStat.Damage, 0);
		public SkinCoefficient FireRate = new SkinCoefficient(TypeOfStat.FireRate, 0);
		public SkinCoefficient ReloadSpeed = new SkinCoefficient(TypeOfStat.ReloadSpeed, 0);

		/// <summary>
		/// Returns a new six-item array on each call. Ammo and Defence have no entry here, and Luck
		/// stands for the Fortune stat.
		/// </summary>
		public SkinCoefficient[] Coefficients
		{
			get { return new[] {Health, Speed, Luck, Damage, FireRate, ReloadSpeed}; }
		}
	}
}
