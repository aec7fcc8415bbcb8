/*
 * Registers factories for two persistent resources and builds, from code, the battle zone's
 * statistics HUD and result window. Each factory makes an inactive root with Ui.Prefab, adds and
 * sets up its components, and only then switches it on, so those components wake with their fields
 * already set. BuildBattlezoneParts puts the live HUD under canvas and the game-over popup under
 * gui, and places the payer and the character unlocker at the scene root.
 */
using Altevel;
using Assets.Scripts.GameSystems.GUI;
using GameSystems.Achievements;
using SqLite;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// "[Resource]SqDataService", "[Resource]AchievementManager" (the achievements, by their ids in const.db), and
    /// the battle zone's parts of the run's statistics: the payer, the time, nickname and record mark on the HUD,
    /// the achievement toast, the character unlock popup and the result window.
    /// </summary>
    public static class StatisticsPrefabs
    {
        public static void Register()
        {
            // The factory runs only when this name is asked for; SqDataService gets no settings,
            // but its root is still built inactive and switched on once complete.
            EngineHost.RegisterResource("[Resource]SqDataService", () =>
            {
                var root = Ui.Prefab("[Resource]SqDataService");
                root.AddComponent<SqDataService>();
                root.SetActive(true);
                return root;
            });
            EngineHost.RegisterResource("[Resource]AchievementManager", () =>
            {
                var root = Ui.Prefab("[Resource]AchievementManager");
                root.AddComponent<AchievementManager>();
                // Each achievement sits on its own child of the manager, and its ID is set while
                // the root is still inactive, so the value is in place when the root is switched
                // on below.
                Ui.Object("Kills", root.transform).AddComponent<KillsAchievement>().ID = 1;
                Ui.Object("Playtime", root.transform).AddComponent<PlaytimeAchievement>().ID = 2;
                root.SetActive(true);
                return root;
            });
        }

        public static void BuildBattlezoneParts(Transform canvas, Transform gui)
        {
            // A run pays 10 coins at once and 20 more for each minute played.
            Ui.Object("Payer", null).AddComponent<MobCurvedPayer>().Curve = new AnimationCurve(new Keyframe(0, 10), new Keyframe(1, 30), new Keyframe(10, 210));

            // The clock's text is created empty and handed to its own GUI_Time as TimeLabel, so
            // both are on the same object.
            var time = Ui.Text("Time", canvas, "");
            time.gameObject.AddComponent<GUI_Time>().TimeLabel = time;
            Ui.Text("Nickname", canvas, "").gameObject.AddComponent<GUI_NicknameBattlezone>();
            var record = Ui.Object("NewRecord", canvas).AddComponent<GUI_NewPlaytimeRecord>();
            // The mark is a child of the NewRecord object and is passed in as GuiObject, which
            // keeps the text apart from the component that controls it.
            record.GuiObject = Ui.Text("NewRecordMark", record.transform, "New record!").gameObject;

            var toast = Ui.Object("AchievementToast", canvas).AddComponent<GUI_ReceiveAchievement>();
            toast.gameObject.AddComponent<Animator>();
            toast.AchIcon = Ui.Object("Icon", toast.transform).AddComponent<Image>();
            toast.AchDescription = Ui.Text("Title", toast.transform, "");

            var unlocker = Ui.Object("CharacterUnlocker", null).AddComponent<CharacterUnlocker>();
            unlocker.ProgressableCharactersCount = 3;
            // A fresh UnityEventInt with no listeners, so the field is not null when the unlocker
            // raises it.
            unlocker.CharacterUnlocked = new UnityEventInt();
            var unlocked = Ui.Object("[Popup]CharacterUnlocked", canvas);
            unlocked.AddComponent<GuiCharacterUnlockedPopup>();
            Ui.Text("Message", unlocked.transform, "A new character is open");
            // Close only deactivates the popup, which stays under the canvas for the next unlock.
            Ui.Button("Close", unlocked.transform).onClick.AddListener(() => unlocked.SetActive(false));

            // The result of the run, opened at the death (GuiBattlezoneManager).
            var gameOver = Ui.Object("[Popup]GameOver", gui);
            // Deactivated before GUI_GameOver is added, so that component's Awake waits until the
            // window is first shown, by which time every field below has been filled.
            gameOver.SetActive(false);
            var result = gameOver.AddComponent<GUI_GameOver>();
            result.TimeValue = Ui.Text("Time", gameOver.transform, "");
            result.NewRecordText = Ui.Text("NewRecord", gameOver.transform, "New record!");
            result.NewRecordStar = Ui.Object("RecordStar", gameOver.transform).AddComponent<Image>();
            result.KilledValue = Ui.Text("Killed", gameOver.transform, "");
            result.BonusValue = Ui.Text("Bonuses", gameOver.transform, "");
            Ui.Text("Accuracy", gameOver.transform, "").gameObject.AddComponent<GuiAccuracy>();
            Ui.Text("Reward", gameOver.transform, "").gameObject.AddComponent<GuiKillMobsRewardText>();
            Ui.Button("Menu", gameOver.transform).gameObject.AddComponent<GuiLoadMenuButton>();
            Ui.Button("PlayAgain", gameOver.transform).gameObject.AddComponent<GuiLoadBattlezoneButton>();
            // The social parts are built directly under the game-over window, so they show and
            // hide with it.
            SocialPrefabs.BuildResultParts(gameOver.transform);
        }
    }
}
