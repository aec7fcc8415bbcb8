/*
 * Registers one builder for the mission map and one scene per mission, keyed by location and
 * mission name, plus the win and lose popups as resources. The names and mission types come from
 * the tables in MissionManagerPrefab, so a mission's scene name, map button name and task set all
 * come from one row, and a new mission must be added to both tables there. BuildMission lays down
 * the battle zone's play parts, then the HUD and the kill payer, and finally a Tasks object whose
 * components and field objects depend on the mission type. Thing, Nest, Hint and Marker are the
 * shared helpers for field objects and hidden canvas markers.
 */
using System.Collections.Generic;
using Altevel;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The map of missions, one scene per mission (the battle zone's play parts with the mission's tasks and the
    /// objects they watch), and the win and lose popups.
    /// </summary>
    public static class MissionScenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene(AmSceneManager.MapScene, BuildMap);
            for (int l = 0; l < MissionManagerPrefab.Locations.Length; l++)
            {
                var names = MissionManagerPrefab.Locations[l];
                // Index 0 of each row is the location name, so missions start at 1 and their type
                // sits at m - 1. For example, row L2 with m = 3 gives scene "L2M3" and type
                // Types[1][2], which is _ProtectObjects.
                for (int m = 1; m < names.Length; m++)
                {
                    // type is declared inside the loop, so each lambda keeps its own mission type
                    // instead of the one from the last pass.
                    var type = MissionManagerPrefab.Types[l][m - 1];
                    EngineHost.RegisterScene(names[0] + names[m], () => BuildMission(type));
                }
            }
            // Both popups come from EndPopup; the flag picks the win or lose component and whether
            // a reward text is added.
            EngineHost.RegisterResource("[Popup]MissionWinPopup", () => EndPopup("[Popup]MissionWinPopup", true));
            EngineHost.RegisterResource("[Popup]MissionLosePopup", () => EndPopup("[Popup]MissionLosePopup", false));
        }

        /// <summary>
        /// A button per mission, named location and mission ("L1M2"), with its lock overlays; the battle zone of the
        /// selected mission's location; the rate-this-app dialog; the debug buttons (they hide themselves); Menu.
        /// </summary>
        private static void BuildMap()
        {
            var canvas = Ui.Object("Canvas", null).transform;
            foreach (var names in MissionManagerPrefab.Locations)
            {
                for (int m = 1; m < names.Length; m++)
                {
                    // The button's name is the same string as the mission scene registered in
                    // Register, for example "L1M2" for location L1 and mission M2.
                    var button = Ui.Button(names[0] + names[m], canvas).gameObject;
                    var overlays = button.AddComponent<GUI_ButtonController>();
                    // Both lock overlays are plain texts under the button, and
                    // GUI_ButtonController holds them.
                    overlays.ComingSoon = Ui.Text("ComingSoon", button.transform, "Coming soon").gameObject;
                    overlays.NotEnoughProgress = Ui.Text("Locked", button.transform, "Locked").gameObject;
                    var start = button.AddComponent<GuiStartMissionButton>();
                    start.LocationName = names[0];
                    // m counts from 1 because it skips the location name, while MissionIndex
                    // counts from 0 within the location, so M1 becomes index 0.
                    start.MissionIndex = m - 1;
                }
            }
            Ui.Button("Battlezone", canvas).gameObject.AddComponent<GuiLoadBattlezoneButton>();
            Ui.Button("ClearMissions", canvas).gameObject.AddComponent<MissionManagerClear>();
            Ui.Button("UnlockMissions", canvas).gameObject.AddComponent<MissionManagerUnlocker>();

            // The dialog is an inactive child of RateThisApp. Its Rate and Later buttons call
            // RateThisApp directly through AddListener, unlike the prefab builders, which wire
            // their buttons through OnClick entries.
            var rate = Ui.Object("RateThisApp", canvas).AddComponent<RateThisApp>();
            rate.LevelsStep = 2;
            var dialog = Ui.Object("[Popup]RateThisApp", rate.transform);
            dialog.SetActive(false);
            rate.RewardAmountText = Ui.Text("Reward", dialog.transform, "");
            Ui.Button("Rate", dialog.transform).onClick.AddListener(rate.RateGame);
            Ui.Button("Later", dialog.transform).onClick.AddListener(rate.Hide);

            Ui.Button("Menu", canvas).gameObject.AddComponent<GuiLoadMenuButton>();
        }

        /// <summary>The mission's HUD (description, progress, help text and button, the complete-now button) and its tasks.</summary>
        private static void BuildMission(TypeOfMission type)
        {
            // BuildPlay builds the battle zone's play parts and returns the canvas that every HUD
            // piece below is parented to.
            var canvas = BattlezoneScene.BuildPlay();
            var mission = Ui.Object("Mission", null).AddComponent<MissionController>();
            mission.ProgressText = Ui.Text("TaskProgress", canvas, "");
            var description = Ui.Text("TaskDescription", canvas, "").gameObject;
            description.AddComponent<GuiMissionTaskHelp>();
            var helpText = Ui.Object("HelpText", canvas);
            helpText.AddComponent<Image>();
            Ui.Text("Text", helpText.transform, "");
            helpText.AddComponent<GuiHelpText>().CacheInChildren = true;
            var help = Ui.Button("Help", canvas);
            // Help shows the task's description again.
            var show = help.gameObject.AddComponent<ShowHelpButton>();
            show.ToActivateImmediately = new[] { description };
            // The other three lists share one empty array, so each one is set but holds nothing.
            show.ToActivate = show.ToDeactivate = show.ToDeactivateImmediately = new GameObject[0];
            var pointer = Ui.Object("HelpPointer", canvas).AddComponent<Image>();
            // The pointer is tied to the Help button made just above.
            pointer.gameObject.AddComponent<GuiHelpButton>().TargetButton = help;
            Ui.Button("CompleteMission", canvas).gameObject.AddComponent<GuiMissionCompleteButton>();
            var payer = Ui.Object("Payer", null).AddComponent<MobKillPayer>();
            payer.MobCosts = new List<MobCost>();
            // Each TypeOfMob value costs 1 plus half its enum number: a mob with value 0 pays 1,
            // and one with value 3 pays 1 + 1.5 = 2.5.
            foreach (TypeOfMob mob in System.Enum.GetValues(typeof(TypeOfMob)))
            {
                payer.MobCosts.Add(new MobCost { TypeOfMob = mob, Cost = 1 + (int)mob * 0.5f });
            }

            var tasks = Ui.Object("Tasks", null);
            // There is no default case, so a type not listed here leaves Tasks empty and the scene
            // holds only the play parts, HUD and payer.
            switch (type)
            {
                case TypeOfMission._KillMobs:
                    // Two kill tasks share one object: the main one with a limit of 5, and a
                    // MobKillingTask with a limit of 3 marked as additional. Both are set by field
                    // name through Inspector.Set.
                    Inspector.Set(tasks.AddComponent<AllMobKillingTask>(), "limit", 5);
                    var greengos = tasks.AddComponent<MobKillingTask>();
                    Inspector.Set(greengos, "limit", 3);
                    Inspector.Set(greengos, "isAdditional", true);
                    break;
                case TypeOfMission._CollectItems:
                    // Two items mirrored on either side of the field and one larger target below
                    // them.
                    tasks.AddComponent<CollectItemsTask>().IsNeedToPlace = true;
                    Thing<CollectionItem>("Item", new Vector2(3, 2), 0.3f);
                    Thing<CollectionItem>("Item", new Vector2(-3, 2), 0.3f);
                    Thing<CollectionTarget>("Target", new Vector2(0, -3), 0.8f);
                    Hint<ShowHelpGameplayCollect>(canvas).CollectionTargets = new[] { Marker(canvas, "TargetMarker") };
                    break;
                case TypeOfMission._DestroySpawners:
                    var destroy = tasks.AddComponent<DestroySpawnersTask>();
                    destroy.AllSpawnersDestroyed = new DestroySpawnersTask.AllSpawnersDestroyedEvent();
                    // Nest reparents each nest under Tasks; the two sit at opposite corners.
                    Nest(tasks.transform, new Vector2(5, 4));
                    Nest(tasks.transform, new Vector2(-5, -4));
                    Hint<ShowHelpDestroy>(canvas);
                    break;
                case TypeOfMission._KillBosses:
                    tasks.AddComponent<KillBossesTask>();
                    // "Boss" is the resource that MobPrefabs registers. It is spawned at (0, 6),
                    // and the only task is KillBossesTask.
                    Object.Instantiate(Resources.Load<GameObject>("Boss"), new Vector3(0, 6, 0), Quaternion.identity);
                    Hint<ShowHelpBoss>(canvas);
                    break;
                case TypeOfMission._StayAlive:
                    // Both timed missions run for 30. Stay-alive adds no field objects and no
                    // hint.
                    tasks.AddComponent<StayAliveTask>().MissionTime = 30;
                    break;
                case TypeOfMission._ProtectObjects:
                    tasks.AddComponent<ProtectObjectsTask>().MissionTime = 30;
                    var objective = Thing<ProtectedObject>("ProtectedObject", new Vector2(2, 0), 0.5f);
                    // Unlike the other Thing objects, this one goes on the PlayerFriendly layer
                    // and its collider is made solid, which undoes the trigger that Thing set.
                    objective.gameObject.layer = LayerMask.NameToLayer("PlayerFriendly");
                    objective.GetComponent<CircleCollider2D>().isTrigger = false;
                    var states = objective.gameObject.AddComponent<ProtectedObjectStates>();
                    // The sprites are listed whole first and broken second.
                    Inspector.Set(states, "StateSprites", new[] { Resources.Load<Sprite>("Protected/Whole"), Resources.Load<Sprite>("Protected/Broken") });
                    Inspector.Set(states, "DisabledObjects", new GameObject[0]);
                    Hint<ShowHelpProtect>(canvas).WarningMarker = Marker(canvas, "WarningMarker");
                    break;
                case TypeOfMission._RecoverObjects:
                    tasks.AddComponent<RecoveryObjectsTask>();
                    Thing<RecoverableObject>("RecoverableObject", new Vector2(4, 0), 1f);
                    Hint<ShowHelpRecovery>(canvas).ReturnMarkers = new[] { Marker(canvas, "ReturnMarker") };
                    break;
            }
        }

        /// <summary>An object of the field with its trigger circle and a blank picture.</summary>
        private static T Thing<T>(string name, Vector2 position, float radius) where T : Component
        {
            // The sprite is loaded by the object's name, so both "Item" objects share one sprite.
            // T is added last, so the renderer and collider already exist when it is attached.
            var go = Ui.Object(name, null);
            go.transform.position = position;
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
            var collider = go.AddComponent<CircleCollider2D>();
            collider.isTrigger = true;
            collider.radius = radius;
            return go.AddComponent<T>();
        }

        /// <summary>A mob nest that the player's bullets destroy: a Greengo every 6 s around it.</summary>
        private static void Nest(Transform tasks, Vector2 position)
        {
            var nest = Thing<KillableMobSpawnerObject>("Nest", position, 0.8f);
            // Reparenting and the Mobs layer come after Thing, which creates the object at the
            // root on its default layer.
            nest.transform.SetParent(tasks);
            nest.gameObject.layer = LayerMask.NameToLayer("Mobs");
            nest.Shape = TypeOfShape.Ellipse;
            // A curve with a single key holds that key's value at every time, so the spawn rate
            // stays at 10 throughout.
            nest.spawnDatas = new[] { new MobSpawnData { MobType = TypeOfMob.Moon_1Greengo, SpawnRate = new AnimationCurve(new Keyframe(0, 10)) } };
        }

        /// <summary>The first-play hint of the mission: a pointer shown with the help text.</summary>
        private static T Hint<T>(Transform canvas) where T : ShowGameplayHelpBase
        {
            // Every hint gets a hidden pointer marker on the canvas. Callers add their own extra
            // markers to the returned hint.
            var hint = Ui.Object("Hint", null).AddComponent<T>();
            hint.Objects = new[] { Marker(canvas, "HintPointer") };
            return hint;
        }

        private static GameObject Marker(Transform canvas, string name)
        {
            var marker = Ui.Object(name, canvas);
            // The marker's sprite is loaded by its name, and the marker starts hidden.
            marker.AddComponent<Image>().sprite = Resources.Load<Sprite>(name);
            marker.SetActive(false);
            return marker;
        }

        /// <summary>The end of a mission: the reward (on the win popup), Reload and Map.</summary>
        private static Object EndPopup(string name, bool isWin)
        {
            var root = Ui.Prefab(name);
            if (isWin)
            {
                // Only the win popup gets the reward text, driven by GuiRewardOnMission.
                root.AddComponent<MissionWinPopup>();
                Ui.Text("Reward", root.transform, "").gameObject.AddComponent<GuiRewardOnMission>();
            }
            else
            {
                root.AddComponent<MissionLosePopup>();
            }
            Ui.Button("Reload", root.transform).gameObject.AddComponent<GuiReloadMissionButton>();
            Ui.Button("Map", root.transform).gameObject.AddComponent<GuiLoadMapButton>();
            // Activation comes last, after every part has been added and wired.
            root.SetActive(true);
            return root;
        }
    }
}
