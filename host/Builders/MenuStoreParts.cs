using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The store's parts of the main menu: the balances "Coins" and "Bars", the "Store" button, the
    /// "Weapons" window (the weapon shop) and the "Skins" window (skin toggles, big character, name,
    /// stat bars, price and "BuySkin"); the Play button is disabled while the selected skin is locked.
    /// </summary>
    public static class MenuStoreParts
    {
        /// <summary>The weapons with a tile in the shop (each a LifetimeVG of the store named after it).</summary>
        public static readonly TypeOfWeapon[] Weapons = { TypeOfWeapon._WeaponRifle, TypeOfWeapon._WeaponMachinegun, TypeOfWeapon._WeaponBazooka };

        /// <summary>The skins with a toggle: toggle name and skin.</summary>
        private static readonly string[] SkinToggles = { "Human", "Astro" };
        private static readonly ESkinType[] Skins = { ESkinType.Human, ESkinType._CharAstro };

        public static void Build(Transform canvas)
        {
            new GameObject("SkinSelection").AddComponent<SkinSelection>();
            new GameObject("PremiumListener").AddComponent<PremiumListener>();

            Ui.Text("Coins", canvas, "").gameObject.AddComponent<GuiCurrencyText>().Currency = TypeOfCurrency.Soft;
            Ui.Text("Bars", canvas, "").gameObject.AddComponent<GuiCurrencyText>().Currency = TypeOfCurrency.Hard;
            Ui.Button("Store", canvas).gameObject.AddComponent<GuiStorePopupCaller>().StorePage = StorePage.Stuff;

            var play = canvas.GetComponentInChildren<GuiPlayButton>().gameObject;
            play.AddComponent<GuiPlayButtonDisabler>();
            play.AddComponent<GuiLockedSkinRemover>();

            BuildWeaponShop(Window(canvas, "Weapons"));
            BuildSkins(Window(canvas, "Skins"));
            // The mark of a character opened by the game progress, on the Skins button until it is pressed.
            var skinsButton = canvas.GetChild(canvas.childCount - 1);
            var mark = Ui.Object("NewCharacter", skinsButton).AddComponent<Image>();
            mark.sprite = Resources.Load<Sprite>("NewCharacter");
            mark.gameObject.AddComponent<GuiNewCharacterWarning>();
        }

        /// <summary>A button that opens an inactive window "[Popup]NAME", which has its own "Close".</summary>
        private static Transform Window(Transform canvas, string name)
        {
            var window = Ui.Object("[Popup]" + name, canvas);
            window.SetActive(false);
            Ui.Button(name, canvas).onClick.AddListener(() => Singleton<WindowManager>.Instance.Show(window));
            StorePrefabs.Close(window.transform);
            return window.transform;
        }

        private static GameObject RectObject(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent);
            return go;
        }

        private static void Bar<T>(string name, Transform parent, System.Action<T> set) where T : Component
        {
            var image = RectObject(name, parent).AddComponent<Image>();
            image.fillAmount = 0;
            image.fillMethod = Image.FillMethod.Horizontal;
            set(image.gameObject.AddComponent<T>());
        }

        /// <summary>A price: a Text "Amount" and the currency Image "Currency".</summary>
        private static GameObject Price(Transform parent)
        {
            var price = Ui.Object("Price", parent);
            Ui.Text("Amount", price.transform, "");
            Ui.Object("Currency", price.transform).AddComponent<Image>();
            return price;
        }

        /// <summary>The strip of weapon tiles, one Button per weapon named after it without "_Weapon".</summary>
        private static void BuildWeaponShop(Transform window)
        {
            var strip = RectObject("Strip", window);
            strip.AddComponent<GridLayoutGroup>().cellSize = new Vector2(200, 200);
            foreach (var weapon in Weapons)
            {
                var tile = RectObject(weapon.ToString().Replace("_Weapon", ""), strip.transform);
                tile.AddComponent<Image>();
                tile.AddComponent<Button>();
                var locker = Ui.Text("LocationLocker", tile.transform, "Opens in a later location").gameObject;
                locker.SetActive(false);
                Ui.Text("WeaponTitle", locker.transform, "");
                Ui.Object("WeaponImageLocker", locker.transform).AddComponent<Image>();
                Ui.Object("WeaponImage", tile.transform).AddComponent<Image>();
                Bar<GuiWeaponParameterBar>("Damage", tile.transform, b => b.Stat = TypeOfStat.Damage);
                Bar<GuiWeaponParameterBar>("FireRate", tile.transform, b => b.Stat = TypeOfStat.FireRate);
                Bar<GuiWeaponParameterBar>("ReloadSpeed", tile.transform, b => b.Stat = TypeOfStat.ReloadSpeed);
                Price(tile.transform).AddComponent<GuiWeaponPrice>().Weapon = weapon;
                var button = tile.AddComponent<GuiPurchaseWeaponButton>();
                button.Weapon = weapon;
                button.Title = Ui.Text("Title", tile.transform, "");
                button.LockedButton = Ui.Text("ForSale", tile.transform, "for sale").gameObject;
                button.UnlockedImage = Ui.Text("Owned", tile.transform, "owned").gameObject;
                button.LockedButton.SetActive(false);
                button.UnlockedImage.SetActive(false);
            }
            strip.AddComponent<GuiWeaponStoreAlign>();
        }

        private static void BuildSkins(Transform window)
        {
            var toggles = Ui.Object("SkinToggles", window);
            var group = toggles.AddComponent<ToggleGroup>();
            for (int i = 0; i < Skins.Length; i++)
            {
                var toggle = Ui.Toggle(SkinToggles[i], toggles.transform);
                toggle.group = group;
                toggle.gameObject.AddComponent<GuiAmSkin>().SkinType = Skins[i];
            }
            // Human is open from the start (no progress needed), Astro is bought.
            toggles.transform.GetChild(0).gameObject.AddComponent<GUI_ProgressSkinSelector>().Skin = ESkinType.Human;
            var astro = toggles.transform.GetChild(1).gameObject.AddComponent<GUI_BuyableSkinSelector>();
            astro.Skin = ESkinType._CharAstro;
            astro.Cost = 1000;
            toggles.AddComponent<GuiSkinToggleGroupController>();

            var character = Ui.Object("Character", window);
            foreach (ESkinType skin in System.Enum.GetValues(typeof(ESkinType)))
            {
                Ui.Object(skin.ToString(), character.transform).AddComponent<GuiAmSkin>().SkinType = skin;
            }
            character.AddComponent<GuiBigCharacterGroupController>();

            Ui.Text("SkinName", window, "").gameObject.AddComponent<GuiSkinName>();
            Bar<GuiSkinParameterBar>("Health", window, b => b.StatType = TypeOfStat.Health);
            Bar<GuiSkinParameterBar>("Speed", window, b => b.StatType = TypeOfStat.Speed);
            Bar<GuiSkinParameterBar>("FireRate", window, b => b.StatType = TypeOfStat.FireRate);
            Price(window).AddComponent<GuiSkinPrice>();
            var buy = Ui.Button("BuySkin", window).gameObject;
            buy.AddComponent<GuiSkinPurchaseButton>();
            buy.AddComponent<GuiLockedButtonController>();
        }
    }
}
