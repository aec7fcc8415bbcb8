/*
 * Registers the social and sharing resources and builds the menu's and result window's social
 * buttons. Prefab resources (Socials, the play-services popup) wire their buttons through OnClick
 * entries, which their own Awake turns into listeners. BuildMenuButtons and BuildResultParts add
 * listeners directly with AddListener instead. The share flow moves between four hidden windows
 * under Socials: share, connecting, failed and done. Its buttons hide one window, show another,
 * and call GUI_Socials or the VK poster. The screenshot studio holds two hidden overlays whose
 * texts ScreenshotProvider fills.
 */
using Altevel;
using com.playGenesis.VkUnityPlugin;
using GameSystems;
using SocialPlatforms;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Sharing, the world records and the studio's links: "[Resource]Socials" (the share popups and the VK poster),
    /// "CustomScreenshotStudio" (the overlays of a shared screenshot), "[Resource]SocialPlatformController",
    /// "[Popup]OurGames", "[Popup]PlayServices"; the menu's buttons and the result window's share button.
    /// </summary>
    public static class SocialPrefabs
    {
        public static void Register()
        {
            EngineHost.RegisterResource("[Resource]Socials", BuildSocials);
            EngineHost.RegisterResource("CustomScreenshotStudio", BuildScreenshotStudio);
            EngineHost.RegisterResource("[Resource]SocialPlatformController", () =>
            {
                var root = Ui.Prefab("[Resource]SocialPlatformController");
                // The leaderboard id is set here, once, on the controller resource.
                root.AddComponent<SocialPlatformController>().LeaderboardID = "world_records";
                root.SetActive(true);
                return root;
            });
            EngineHost.RegisterResource("[Popup]OurGames", BuildOurGames);
            EngineHost.RegisterResource("[Popup]PlayServices", () =>
            {
                var root = Ui.Prefab("[Popup]PlayServices");
                root.AddComponent<PlayServicesPopup>();
                // The install button opens a fixed package id through GuiOurGameButton.
                Ui.Button("InstallPlayServices", root.transform).gameObject.AddComponent<GuiOurGameButton>().BundleId = "com.google.android.gms";
                StorePrefabs.Close(root.transform);
                root.SetActive(true);
                return root;
            });
        }

        /// <summary>World records, about us (the studio's pages), our games and play services.</summary>
        public static void BuildMenuButtons(Transform canvas)
        {
            var records = Ui.Button("WorldRecords", canvas);
            records.onClick.AddListener(records.gameObject.AddComponent<GUI_WorldRecords>().ShowLeaderBoard);

            // AboutUs sits on its own root object, and its page methods are called by the window's
            // buttons.
            var aboutUs = new GameObject("AboutUs").AddComponent<AboutUs>();
            var window = Ui.Object("[Popup]AboutUs", canvas);
            window.SetActive(false);
            // The About Us window starts hidden under the canvas and is shown through the
            // WindowManager singleton.
            Ui.Button("AboutUs", canvas).onClick.AddListener(() => Singleton<WindowManager>.Instance.Show(window));
            Ui.Button("Facebook", window.transform).onClick.AddListener(aboutUs.OurFacebook);
            Ui.Button("Twitter", window.transform).onClick.AddListener(aboutUs.OurTwitter);
            Ui.Button("VkGroup", window.transform).onClick.AddListener(aboutUs.OurVk);
            Ui.Button("GooglePlus", window.transform).onClick.AddListener(aboutUs.OurGooglePlus);
            Ui.Button("RateUs", window.transform).onClick.AddListener(aboutUs.RateUs);
            Ui.Button("DeveloperPage", window.transform).onClick.AddListener(aboutUs.OurGames);
            // MoreGames uses the application's company name as its bundle id, the same value the
            // last Our Games preview uses.
            Ui.Button("MoreGames", window.transform).gameObject.AddComponent<GuiOurGameButton>().BundleId = Application.companyName;
            StorePrefabs.Close(window.transform);

            Ui.Button("OurGames", canvas).onClick.AddListener(() => Singleton<OurGamesPopup>.Instance.Show());
            Ui.Button("PlayServices", canvas).onClick.AddListener(() => Singleton<PlayServicesPopup>.Instance.Show());
        }

        /// <summary>The result window's share button (the run's screenshot) and the report of its time.</summary>
        public static void BuildResultParts(Transform result)
        {
            var share = Ui.Button("Share", result);
            // One share at a time: the button rests a second after a tap.
            share.gameObject.AddComponent<GuiInteractionDisabler>().DisableTime = 1;
            var popup = share.gameObject.AddComponent<GUI_SocialPopup>();
            popup.ScreenshotType = ScreenshotType.Session;
            // A tap opens the share popup. The screenshot type is Session, the run that just
            // ended.
            share.onClick.AddListener(() => popup.PopupSetActive(true));
            result.gameObject.AddComponent<MassacreSocialPlatformContoller>();
        }

        private static Object BuildSocials()
        {
            var root = Ui.Prefab("[Resource]Socials");
            var socials = root.AddComponent<GUI_Socials>();
            // All four share windows start hidden, and GUI_Socials holds them to switch between
            // them.
            socials.Popup = Window("[Popup]Share", root.transform);
            socials.PopupConnecting = Window("[Popup]Connecting", root.transform);
            socials.PopupResultFail = Window("[Popup]ShareFailed", root.transform);
            socials.PopupResultSuccess = Window("[Popup]ShareDone", root.transform);

            var vk = Ui.Object("Vk", root.transform);
            var poster = vk.AddComponent<ScreenshotToVk>();
            poster.VkApi = vk.AddComponent<VkApi>();

            // ShareVk carries three entries. One hides the share popup, with the string "false"
            // converted by OnClick to the method's parameter type. One shows the connecting window
            // through the button's own GuiWindowManager. One posts to "Vk".
            var post = Ui.Button("ShareVk", socials.Popup.transform);
            OnClick.Add(post, socials, "PopupSetActive", "false");
            OnClick.Add(post, post.gameObject.AddComponent<GuiWindowManager>(), "Show", socials.PopupConnecting);
            OnClick.Add(post, socials, "PostScreenshot", "Vk");
            OnClick.Add(Ui.Button("Close", socials.Popup.transform), socials, "PopupSetActive", "false");
            // Cancel stops the post and hides the connecting window.
            var cancel = Ui.Button("Cancel", socials.PopupConnecting.transform);
            OnClick.Add(cancel, poster, "AbortPost");
            OnClick.Add(cancel, cancel.gameObject.AddComponent<GuiWindowManager>(), "Hide", socials.PopupConnecting);

            // Repeat swaps the failed window for the connecting one and asks GUI_Socials to repeat
            // the post.
            var repeat = Ui.Button("Repeat", socials.PopupResultFail.transform);
            var windows = repeat.gameObject.AddComponent<GuiWindowManager>();
            OnClick.Add(repeat, windows, "Hide", socials.PopupResultFail);
            OnClick.Add(repeat, windows, "Show", socials.PopupConnecting);
            OnClick.Add(repeat, socials, "Repeat");
            var close = Ui.Button("Close", socials.PopupResultFail.transform);
            OnClick.Add(close, close.gameObject.AddComponent<GuiWindowManager>(), "Hide", socials.PopupResultFail);
            close = Ui.Button("Close", socials.PopupResultSuccess.transform);
            OnClick.Add(close, close.gameObject.AddComponent<GuiWindowManager>(), "Hide", socials.PopupResultSuccess);
            root.SetActive(true);
            return root;
        }

        private static GameObject Window(string name, Transform parent)
        {
            var window = Ui.Object(name, parent);
            window.SetActive(false);
            return window;
        }

        /// <summary>
        /// Each overlay starts hidden and gets a CanvasGroup alongside its text slots: time and
        /// kills for a run, best time, progress and the record star for records.
        /// </summary>
        private static Object BuildScreenshotStudio()
        {
            var root = Ui.Prefab("CustomScreenshotStudio");
            var provider = root.AddComponent<ScreenshotProvider>();
            provider.Source = root.AddComponent<AudioSource>();
            provider.SessionGUI = Window("SessionOverlay", root.transform);
            provider.SessionScreenshotCanvasGroup = provider.SessionGUI.AddComponent<CanvasGroup>();
            provider.LifetimeValue = Ui.Text("Time", provider.SessionGUI.transform, "");
            provider.KilledValue = Ui.Text("Killed", provider.SessionGUI.transform, "");
            provider.RecordsGUI = Window("RecordsOverlay", root.transform);
            provider.RecordsScreenshotCanvasGroup = provider.RecordsGUI.AddComponent<CanvasGroup>();
            provider.BestLifetimeValue = Ui.Text("BestTime", provider.RecordsGUI.transform, "");
            provider.GameProgressValue = Ui.Text("Progress", provider.RecordsGUI.transform, "");
            provider.RecordStar = Ui.Object("RecordStar", provider.RecordsGUI.transform);
            root.SetActive(true);
            return root;
        }

        /// <summary>Three games to step through (the last is the studio's page).</summary>
        private static Object BuildOurGames()
        {
            var root = Ui.Prefab("[Popup]OurGames");
            root.AddComponent<OurGamesPopup>();
            var carousel = root.AddComponent<UIOurGamesPopup>();
            carousel.GameImage = Ui.Object("Game", root.transform).AddComponent<Image>();
            carousel.GameButton = Ui.Button("OpenGame", root.transform);
            carousel.NextButton = Ui.Button("Next", root.transform);
            carousel.PreviousButton = Ui.Button("Previous", root.transform);
            // Each bundle id gives one preview, and its sprite is loaded from "OurGames/" plus
            // that id.
            foreach (var bundle in new[] { "com.studio.zombierun", "com.studio.spacetanks", Application.companyName })
            {
                var preview = Ui.Object("Preview", root.transform).AddComponent<UIGamePreview>();
                preview.BundleId = bundle;
                preview.GameSprite = Resources.Load<Sprite>("OurGames/" + bundle);
            }
            StorePrefabs.Close(root.transform);
            root.SetActive(true);
            return root;
        }
    }
}
