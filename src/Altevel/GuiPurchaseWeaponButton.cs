/*
 * Weapon card in the shop. Init finds child objects by name and subscribes to Store purchases.
 * OnEnable then compares the weapon's location index with the location of the last opened mission.
 * If the weapon is reachable, the card fills its stat bars, lock state, title and price and hides
 * the location locker. If not, it shows the locker with the weapon's localized name and picture. A
 * purchase of this weapon's market id refreshes only the lock state.
 */
namespace Altevel
{
    using System.Linq;
    using Altevel.AlienMassacreStore;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuiPurchaseWeaponButton : GuiMarketPurchaseButton
    {
        public TypeOfWeapon Weapon;

        public GameObject LockedButton;
        public GameObject UnlockedImage;
        public Text Title;
        private Image weaponImage;

        [Header("LocationAvailability")]
        private GameObject locationLocker;
        private Text LocationLockerTitle;
        private Image LocationLockerImage;

        private bool isInit;

        private void Start()
        {
            this.Init();
        }

        /// <summary>
        /// Unity calls OnEnable before Start, so both call Init. The isInit flag makes every later
        /// call do nothing, which keeps to one subscription and one set of lookups.
        /// </summary>
        private void Init()
        {
            if (!this.isInit)
            {
                Singleton<Altevel.AlienMassacreStore.Store>.Instance.ItemPurchased += this.Instance_ItemPurchased;
                // The card must have children named "LocationLocker", "WeaponTitle" and
                // "WeaponImageLocker" (these two under the locker), and "WeaponImage". Passing
                // true includes inactive children in the search.
                this.locationLocker = this.GetComponentsInChildren<Transform>(true).First(x => x.name == "LocationLocker").gameObject;
                this.LocationLockerTitle = this.locationLocker.GetComponentsInChildren<Transform>(true).First(x => x.name == "WeaponTitle").GetComponent<Text>();
                this.LocationLockerImage = this.locationLocker.GetComponentsInChildren<Transform>(true).First(x => x.name == "WeaponImageLocker").GetComponent<Image>();
                this.weaponImage = this.GetComponentsInChildren<Transform>(true).First(x => x.name == "WeaponImage").GetComponent<Image>();
                this.isInit = true;
            }
        }

        private void OnEnable()
        {
            this.Init();
            var mission = Singleton<MissionManager>.Instance.GetLastOpenedMission();
            var locationIndex = Singleton<MissionManager>.Instance.GetLocationIndex(mission.LocationName);
            var weaponIndex = Singleton<WeaponInfoManager>.Instance.GetWeaponData(this.Weapon).LocationIndex;
            // Example: a weapon with LocationIndex 2 is available once the last opened mission is
            // in location 2 or later. With LocationIndex 4 and mission location 3, only the locker
            // shows.
            if (weaponIndex <= locationIndex)
            {
                // MarketID is set only in the available branch. The locked branch leaves it
                // unchanged.
                this.MarketID = Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetWeaponMarketId(this.Weapon);
                this.SetupBars();
                this.SetupUnlockButton();
                this.SetupTitle();
                this.SetupPrice();
                this.locationLocker.SetActive(false);
            }
            else
            {
                this.SetupLocationLocker();
            }
        }

        private void SetupLocationLocker()
        {
            this.LocationLockerTitle.text = Lean.LeanLocalization.GetTranslationText(Weapon.ToString());
            // The locker reuses whatever sprite the weapon image currently holds.
            this.LocationLockerImage.sprite = this.weaponImage.sprite;
            this.locationLocker.SetActive(true);
        }

        private void SetupPrice()
        {
            var price = GetComponentInChildren<GuiWeaponPrice>(true);
            price.Weapon = Weapon;
            price.ApplyWeaponPrice();
        }

        private void SetupTitle()
        {
            this.Title.text = Lean.LeanLocalization.GetTranslationText(this.Weapon.ToString());
        }

        private void SetupBars()
        {
            var weaponData = Singleton<WeaponInfoManager>.Instance.GetWeaponData(this.Weapon);
            var bars = GetComponentsInChildren<GuiWeaponParameterBar>(true);
            // Each of the Damage, FireRate and ReloadSpeed bars must exist among the children.
            // They receive Effectiveness, FireRate and ReloadTime from the weapon data.
            var damageBar = bars.First(x => x.Stat == TypeOfStat.Damage);
            damageBar.SetValue(weaponData.Effectiveness);

            var speedBar = bars.First(x => x.Stat == TypeOfStat.FireRate);
            speedBar.SetValue(weaponData.FireRate);

            var reloadBar = bars.First(x => x.Stat == TypeOfStat.ReloadSpeed);
            reloadBar.SetValue(weaponData.ReloadTime);
        }

        private void SetupUnlockButton()
        {
            // The two objects always take opposite states: the unlocked image when the weapon is
            // opened, the locked button when it is not.
            this.UnlockedImage.SetActive(Singleton<Altevel.AlienMassacreStore.Store>.Instance.IsWeaponOpened(this.Weapon));
            this.LockedButton.SetActive(!Singleton<Altevel.AlienMassacreStore.Store>.Instance.IsWeaponOpened(this.Weapon));
        }

        private void Instance_ItemPurchased(Soomla.Store.PurchasableVirtualItem arg1, string arg2)
        {
            // Purchases of other items are ignored. Only the lock state is refreshed here; the
            // price stays as it was.
            if (Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetWeaponMarketId(this.Weapon) == arg1.ID)
            {
                this.SetupUnlockButton();
            }
        }

        private void OnDestroy()
        {
            if (SingletonUtils.IsExist<Altevel.AlienMassacreStore.Store>())
            {
                Singleton<Altevel.AlienMassacreStore.Store>.Instance.ItemPurchased -= this.Instance_ItemPurchased;
            }
        }
    }
}
