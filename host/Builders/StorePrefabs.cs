/*
 * Builds the store's catalogue object, the store window and the two not-enough-currency popups,
 * each as a factory registered by name and run on demand. The catalogue lists currencies, currency
 * packs, single-use bonuses, lifetime weapons and outfits as PurchaseInfo records made by Item and
 * Pack. The window's tiles refer back to those records only by their id strings, so an id must
 * match exactly in both places. BuildStorePopup lays out one tab and one page per StorePage
 * through Page and fills the pages with Tile, WeaponTile and Offer objects. Two small components
 * link a tab to its page and log each completed purchase.
 */
using System.Collections.Generic;
using Altevel;
using Altevel.AlienMassacreStore;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The store's prefabs: "[Resource]Store" (the catalogue), "[Resource]StorePopup" (the store window with
    /// its pages Stuff, Soft and Hard), "[Popup]NotEnoughSoft" and "[Popup]NotEnoughHard".
    /// </summary>
    public static class StorePrefabs
    {
        /// <summary>
        /// Currency ids: each is used as a CurrencyID in the catalogue and as the ItemId that a
        /// currency pack delivers.
        /// </summary>
        public const string Soft = "coins";
        public const string Hard = "bars";

        public static void Register()
        {
            EngineHost.RegisterResource("[Resource]Store", BuildStore);
            EngineHost.RegisterResource("[Resource]StorePopup", BuildStorePopup);
            EngineHost.RegisterResource("[Popup]NotEnoughSoft", BuildNotEnoughSoft);
            EngineHost.RegisterResource("[Popup]NotEnoughHard", BuildNotEnoughHard);
        }

        /// <summary>
        /// Makes a one-unit record whose PurchaseId and ItemId are both id, with an empty
        /// description; Pack starts from this and then replaces the item and the count.
        /// </summary>
        private static PurchaseInfo Item(string id, string name, TypeOfPurchase type, float cost, TypeOfCurrency currency)
        {
            return new PurchaseInfo { PurchaseId = id, ItemId = id, Name = name, Description = "", TypeOfPurchase = type, CountInPurchase = 1, Cost = cost, TypeOfCurrency = currency };
        }

        /// <summary>A pack: PurchaseId is the pack, ItemId the currency or good it gives.</summary>
        private static PurchaseInfo Pack(string id, string itemId, string name, TypeOfPurchase type, int count, float cost, TypeOfCurrency currency)
        {
            var info = Item(id, name, type, cost, currency);
            // For Pack("coins_500", Soft, ..., 500, 8, Hard) the result is PurchaseId coins_500,
            // ItemId coins, CountInPurchase 500 and Cost 8 in the hard currency.
            info.ItemId = itemId;
            info.CountInPurchase = count;
            return info;
        }

        private static Object BuildStore()
        {
            var root = Ui.Prefab("[Resource]Store");
            var assets = root.AddComponent<AlienMassacreStoreAssets>();
            assets.CurrenciesInfo = new List<CurrencyInfo>
            {
                new CurrencyInfo { CurrencyID = Soft, Name = "Coins", Description = "", TypeOfCurrency = TypeOfCurrency.Soft },
                new CurrencyInfo { CurrencyID = Hard, Name = "Bars", Description = "", TypeOfCurrency = TypeOfCurrency.Hard },
            };
            // The coin packs are bought with bars and the bar pack with real money: 100 coins for
            // 2 bars, 500 coins for 8 bars, 10 bars for 0.99.
            assets.CurrencyPacks = new List<PurchaseInfo>
            {
                Pack("coins_100", Soft, "100 coins", TypeOfPurchase.CurrencyPack, 100, 2, TypeOfCurrency.Hard),
                Pack("coins_500", Soft, "500 coins", TypeOfPurchase.CurrencyPack, 500, 8, TypeOfCurrency.Hard),
                Pack("bars_10", Hard, "10 bars", TypeOfPurchase.CurrencyPack, 10, 0.99f, TypeOfCurrency.Real),
            };
            // medkit_pack is a pack of the medkit good, three for 50 coins against 60 when bought
            // singly at 20.
            assets.Bonuses = new List<PurchaseInfo>
            {
                Item("medkit", "Medkit", TypeOfPurchase.SingleUseVG, 20, TypeOfCurrency.Soft),
                Pack("medkit_pack", "medkit", "3 medkits", TypeOfPurchase.SingleUsePackVG, 3, 50, TypeOfCurrency.Soft),
                Item("grenade", "Grenade", TypeOfPurchase.SingleUseVG, 2, TypeOfCurrency.Hard),
            };
            assets.Weapons = new List<PurchaseInfo>();
            foreach (var weapon in MenuStoreParts.Weapons)
            {
                // The id is the enum member's name, so the bazooka's id is "_WeaponBazooka", the
                // same id the window's bazooka tile uses.
                var id = weapon.ToString();
                // Only the bazooka is priced in bars, at 30; every other weapon in the list costs
                // 300 coins, and all of them are LifetimeVG.
                bool hard = weapon == TypeOfWeapon._WeaponBazooka;
                assets.Weapons.Add(Item(id, id, TypeOfPurchase.LifetimeVG, hard ? 30 : 300, hard ? TypeOfCurrency.Hard : TypeOfCurrency.Soft));
            }
            // One outfit per skin MarketId of "[Resource]SkinManager" (SkinPrefabs).
            assets.Outfits = new List<PurchaseInfo>
            {
                Item("skin_default", "Default", TypeOfPurchase.LifetimeVG, 0, TypeOfCurrency.Soft),
                Item("skin_human", "Human", TypeOfPurchase.LifetimeVG, 0, TypeOfCurrency.Soft),
                Item("skin_astro", "Astro", TypeOfPurchase.LifetimeVG, 1000, TypeOfCurrency.Soft),
            };
            assets.HardToSoftConversionBase = 100;
            root.AddComponent<Store>().IsDontDestroyable = true;
            // The purchase logger defined below goes on the catalogue object itself, so it is
            // destroyed together with it.
            root.AddComponent<StorePurchasePrinter>();
            root.SetActive(true);
            return root;
        }

        private static Object BuildStorePopup()
        {
            // Registered as "[Resource]StorePopup"; named "[Popup]Store" so the start reports it opening.
            var root = Ui.Prefab("[Popup]Store");
            root.AddComponent<StorePopup>();
            // All page tabs share this ToggleGroup, so switching one tab on switches the others
            // off.
            var tabs = Ui.Object("Tabs", root.transform).AddComponent<ToggleGroup>();
            // Only the Stuff page starts on; its tile ids are the catalogue's bonuses and the
            // bazooka weapon.
            Page(root.transform, tabs, StorePage.Stuff, true,
                Tile("Medkit", "medkit", false), Tile("MedkitPack", "medkit_pack", true), Tile("Grenade", "grenade", false), WeaponTile("Bazooka", "_WeaponBazooka"));
            var soft = Page(root.transform, tabs, StorePage.Soft, false, Tile("Coins100", "coins_100", true), Tile("Coins500", "coins_500", true));
            // The coins_500 offer is added to the Soft page next to its tiles.
            Offer(soft, "coins_500");
            Page(root.transform, tabs, StorePage.Hard, false, Tile("Bars10", "bars_10", true));
            Close(root.transform);
            return root;
        }

        /// <summary>A lifetime item's tile: its price, its lock until it is owned, the owned count and its buy button.</summary>
        private static GameObject WeaponTile(string name, string id)
        {
            // The parent is null here; Page later moves the tile under its page's Goods list.
            var tile = Ui.Toggle(name, null).gameObject;
            Ui.Text("Price", tile.transform, "");
            Ui.Object("Lock", tile.transform).AddComponent<Image>().sprite = Resources.Load<Sprite>("Lock");
            Ui.Text("Owned", tile.transform, "").gameObject.AddComponent<GuiLtvgInfo>().Id = id;
            var ltvg = tile.AddComponent<GuiPurchaseLtvg>();
            ltvg.PurchaseId = id;
            ltvg.GuiPricePrefix = "";
            // The button is named "Buy" + the tile name, so this one is "BuyBazooka".
            Ui.Button("Buy" + name, tile.transform).gameObject.AddComponent<GuiMarketPurchaseButton>().MarketID = id;
            return tile;
        }

        /// <summary>A pack on offer: its amount and price, and a button that buys it at once.</summary>
        private static void Offer(Transform page, string id)
        {
            var offer = Ui.Object("Offer", page);
            Ui.Text("Count", offer.transform, "");
            Ui.Text("Price", offer.transform, "");
            // The offer is built under the page, not under Goods, so it is not part of the tiles'
            // ToggleGroup, and each of its components gets the same purchase id.
            offer.AddComponent<GuiCurrencyPurchase>().PurchaseId = id;
            Ui.Text("OfferAmount", offer.transform, "").gameObject.AddComponent<GuiPurchaseCountText>().PurchaseId = id;
            Ui.Text("OfferCost", offer.transform, "").gameObject.AddComponent<GuiPurchaseCostText>().PurchaseId = id;
            var buy = Ui.Button("BuyOffer", offer.transform);
            Ui.Text("Label", buy.transform, "Buy");
            buy.gameObject.AddComponent<GuiPurchaseButton>().PurchaseID = id;
        }

        /// <summary>A page toggle (named after the page) and its page of tiles; the first tile is selected.</summary>
        private static Transform Page(Transform root, ToggleGroup tabs, StorePage page, bool on, params GameObject[] tiles)
        {
            // The tab is named after the enum value, for example "Soft", and its page object gets
            // "SoftPage".
            var tab = Ui.Toggle(page.ToString(), tabs.transform);
            tab.group = tabs;
            tab.isOn = on;
            tab.gameObject.AddComponent<GuiPageToggle>().Page = page;
            var pageObject = Ui.Object(page + "Page", root);
            // Only the page whose tab starts on is active; the others wait for StorePageSwitch to
            // show them.
            pageObject.SetActive(on);
            // StorePageSwitch is added while the prefab root is still inactive, so its Awake,
            // which reads Page, runs only after Page has been set here.
            tab.gameObject.AddComponent<StorePageSwitch>().Page = pageObject;

            var list = Ui.Object("Goods", pageObject.transform);
            var group = list.AddComponent<ToggleGroup>();
            foreach (var tile in tiles)
            {
                tile.transform.SetParent(list.transform);
                tile.GetComponent<Toggle>().group = group;
            }
            // At least one tile is required, because this index throws on an empty array; the
            // tiles join the group first, so switching on the first one goes through the group.
            tiles[0].GetComponent<Toggle>().isOn = true;
            // The controller's Name, Cost and Outline objects are created inside the Goods list.
            var controller = list.AddComponent<GuiPurchasesController>();
            controller.Name = Ui.Text("Name", list.transform, "");
            controller.Cost = Ui.Text("Cost", list.transform, "");
            controller.ButtonsOutline = Ui.Object("Outline", list.transform);
            return pageObject.transform;
        }

        /// <summary>A tile: a Toggle with the price, the owned count (and a pack's size) and its buy button "Buy" + name.</summary>
        private static GameObject Tile(string name, string id, bool pack)
        {
            var tile = Ui.Toggle(name, null).gameObject;
            Ui.Text("Price", tile.transform, "");
            Ui.Text("Count", tile.transform, "");
            // A pack gets an extra PackCount text and GuiPurchasePack; a single good gets
            // GuiPurchaseGood.
            if (pack)
            {
                Ui.Text("PackCount", tile.transform, "");
                tile.AddComponent<GuiPurchasePack>().PurchaseId = id;
            }
            else
            {
                tile.AddComponent<GuiPurchaseGood>().PurchaseId = id;
            }
            // The price prefix is cleared by looking up the GuiPurchase type, which finds
            // whichever of the two components was just added.
            tile.GetComponent<GuiPurchase>().GuiPricePrefix = "";
            Ui.Button("Buy" + name, tile.transform).gameObject.AddComponent<GuiMarketPurchaseButton>().MarketID = id;
            return tile;
        }

        /// <summary>"Close": hides the window opened last.</summary>
        public static void Close(Transform parent)
        {
            var close = Ui.Button("Close", parent);
            // The GuiWindowManager sits on the button itself, and its Hide method is hooked to the
            // click by name through OnClick.Add.
            OnClick.Add(close, close.gameObject.AddComponent<GuiWindowManager>(), "Hide");
        }

        private static Object BuildNotEnoughSoft()
        {
            var root = Ui.Prefab("[Popup]NotEnoughSoft");
            root.AddComponent<NotEnoughSoftPopup>();
            Ui.Text("Message", root.transform, "Not enough coins");
            // Only the coins popup offers a conversion button; the bars popup has just GetBars and
            // Close.
            Ui.Button("Convert", root.transform).gameObject.AddComponent<GuiPurchaseAutoConversionButton>();
            GetMore(root.transform, "GetCoins", StorePage.Soft);
            Close(root.transform);
            return root;
        }

        private static Object BuildNotEnoughHard()
        {
            var root = Ui.Prefab("[Popup]NotEnoughHard");
            root.AddComponent<NotEnoughHardPopup>();
            Ui.Text("Message", root.transform, "Not enough bars");
            GetMore(root.transform, "GetBars", StorePage.Hard);
            Close(root.transform);
            return root;
        }

        /// <summary>Hides this popup, then opens the store on the page.</summary>
        private static void GetMore(Transform parent, string name, StorePage page)
        {
            var button = Ui.Button(name, parent);
            // The same by-name Hide hook as Close, with GuiStorePopupCaller on the same button
            // carrying the page to open.
            OnClick.Add(button, button.gameObject.AddComponent<GuiWindowManager>(), "Hide");
            button.gameObject.AddComponent<GuiStorePopupCaller>().StorePage = page;
        }
    }

    /// <summary>The inspector's On Value Changed of a page toggle: shows its page while on.</summary>
    public class StorePageSwitch : MonoBehaviour
    {
        public GameObject Page;

        private void Awake()
        {
            // Page.SetActive is the listener itself, so the page's active state follows the
            // toggle's isOn value at each change.
            this.GetComponent<Toggle>().onValueChanged.AddListener(this.Page.SetActive);
        }
    }

    /// <summary>The start prints each completed purchase.</summary>
    public class StorePurchasePrinter : MonoBehaviour
    {
        private void Awake()
        {
            // The event is static; the matching unsubscribe in OnDestroy keeps a destroyed printer
            // from staying on it.
            StoreEvents.OnItemPurchased += this.Print;
        }

        private void OnDestroy()
        {
            StoreEvents.OnItemPurchased -= this.Print;
        }

        private void Print(PurchasableVirtualItem item, string payload)
        {
            // Only the item id is printed; the payload is ignored.
            Debug.Log("purchase: " + item.ItemId);
        }
    }
}
