using System;
using Altevel;
using GameSystems;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The battle zone of a location: the camera, the player (the skin and the Arsenal come from their prefabs),
    /// the two sticks, the HUD, the sounds and the pause with its popup and countdown; the run's statistics and
    /// result, and the spawner of spawners. A mission's scene is built on the same play parts.
    /// </summary>
    public static class BattlezoneScene
    {
        public static void Build()
        {
            var canvas = BuildPlay();
            StatisticsPrefabs.BuildBattlezoneParts(canvas, canvas.GetComponentInChildren<GuiBattlezoneManager>().transform);
            BuildSpawnerOfSpawners();
        }

        /// <summary>The play parts: camera, player, sticks, HUD, sounds, pause, loot and perks, mobs; gives the canvas.</summary>
        public static Transform BuildPlay()
        {
            // The project's physics settings: bullets pass through the player and through each other.
            int friendly = LayerMask.NameToLayer("PlayerFriendly"), bullets = LayerMask.NameToLayer("Bullets");
            Physics2D.IgnoreLayerCollision(friendly, bullets);
            Physics2D.IgnoreLayerCollision(bullets, bullets);

            var camera = Ui.Object("Main Camera", null);
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            var follower = camera.AddComponent<CameraFollower2D>();
            var stats = Ui.Object("GameStatManager", null).AddComponent<GameStatManager>();

            var canvas = Ui.Object("Canvas", null).transform;
            var moveStick = Stick("MoveJoystick", canvas, new Vector3(150, 150, 0));
            moveStick.actionAxisName = "JoystickMove";
            var fireBackground = Ui.Object("FireJoystickBackground", canvas).AddComponent<Image>();
            fireBackground.transform.position = new Vector3(1130, 150, 0);
            var fireStick = Stick("FireJoystick", fireBackground.transform, fireBackground.transform.position);
            fireStick.horizontalAxisName = "HorizontalFire";
            fireStick.verticalAxisName = "VerticalFire";

            var player = Ui.Object("Player", null);
            // The mobs stop at their target's collider when it is on PlayerFriendly (MobMovementModule).
            player.layer = LayerMask.NameToLayer("PlayerFriendly");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<CircleCollider2D>().radius = 0.4f;
            player.AddComponent<PlayerInput>();
            var targeter = player.AddComponent<AutoTargeter>();
            targeter.FireJoystick = fireStick;
            targeter.JoystickBackground = fireBackground;
            var playerComponent = player.AddComponent<Player>();
            follower.Target = player.transform;

            var health = Ui.Object("Health", canvas).AddComponent<GUI_Health>();
            health.HealthBar = Ui.Object("HealthBar", health.transform).AddComponent<Image>();
            var weapon = Ui.Object("Weapon", canvas).AddComponent<GUI_Weapon>();
            weapon.AmmoBar = Ui.Object("AmmoBar", weapon.transform).AddComponent<Image>();
            weapon.WeaponImage = Ui.Object("WeaponImage", weapon.transform).AddComponent<Image>();
            weapon.WeaponImagesDictionary = new GUI_Weapon.CustomTypeDictionary();
            var vignet = Ui.Object("Vignet", canvas).AddComponent<Vignet>();
            vignet.VignetImage = vignet.gameObject.AddComponent<Image>();
            vignet.TargetColor = Color.red;

            var sounds = Ui.Object("Sounds", null);
            sounds.AddComponent<AudioSource>();
            var weaponSounds = sounds.AddComponent<WeaponSoundManager>();
            sounds.AddComponent<PlayerSoundManager>().Player = playerComponent;
            var mobSounds = sounds.AddComponent<MobSoundManager>();
            foreach (TypeOfMob type in Enum.GetValues(typeof(TypeOfMob)))
            {
                mobSounds.MobAttackSounds[type] = Resources.Load<AudioClip>(type + "/Attack");
                mobSounds.MobDamagedSounds[type] = Resources.Load<AudioClip>(type + "/Damaged");
                mobSounds.MobKilledSounds[type] = Resources.Load<AudioClip>(type + "/Killed");
            }
            foreach (TypeOfWeapon type in Enum.GetValues(typeof(TypeOfWeapon)))
            {
                weapon.WeaponImagesDictionary[type] = Resources.Load<Sprite>(type.ToString());
                weaponSounds.WeaponFireSounds[type] = Resources.Load<AudioClip>(type.ToString());
            }

            BattlezoneLoot.Build(canvas, playerComponent, BuildPause(canvas, stats));
            BuildMobs();

            // Developer tools: the frame rate on the HUD; G brings five Greengos, V reloads the scene.
            var fps = Ui.Text("Fps", canvas, "");
            fps.gameObject.AddComponent<PerformanceTest.FpsMeter>().OutputText = fps;
            Ui.Object("TestSpawner", null).AddComponent<TestSpawner>().Mobs = new[] { new SpawnStruct { Mob = TypeOfMob.Moon_1Greengo, Count = 5, Key = KeyCode.G } };
            return canvas;
        }

        /// <summary>The field, the mob services, and a spawner at the camera's edge: a Greengo every 3 s, the others every 20 s.</summary>
        private static void BuildMobs()
        {
            var mobs = Ui.Object("Mobs", null);
            mobs.AddComponent<Field>();
            mobs.AddComponent<MobsManager>();
            mobs.AddComponent<MobEventListener>();
            var spawner = Ui.Object("MobSpawner", null).AddComponent<MobSpawnerObject>();
            spawner.Shape = TypeOfShape.Camera;
            var types = (TypeOfMob[])Enum.GetValues(typeof(TypeOfMob));
            spawner.spawnDatas = Array.ConvertAll(types, type => new MobSpawnData
            {
                MobType = type,
                SpawnRate = new AnimationCurve(new Keyframe(0, type == TypeOfMob.Moon_1Greengo ? 20 : 3)),
            });
        }

        /// <summary>
        /// The spawner of spawners: at 20 s two nests that each bring three mobs around them, at 30 s one that brings
        /// two rushing Robots onto the screen.
        /// </summary>
        private static void BuildSpawnerOfSpawners()
        {
            var nest = Nest("MobNest");
            var once = nest.AddComponent<MobSpawnerObjectOnceOnEnable>();
            once.Shape = TypeOfShape.Ellipse;
            once.Count = 3;
            once.Delay = 1f;
            var robots = Nest("RobotNest").AddComponent<MobSpawnerOnCamera>();
            robots.Mob = TypeOfMob.Moon_6Robot;
            robots.SpawnOnEnable = true;
            robots.Count = 2;
            var spawners = Ui.Object("SpawnerOfSpawners", null).AddComponent<SpawnerOfSpawners>();
            spawners.Mask = LayerMask.GetMask("Obstacles", "Mobs", "PlayerFriendly");
            Inspector.SetList(spawners, "spawnInfos",
                new { SpawnTime = 20f, SpawnerPrefab = nest, Count = 2 },
                new { SpawnTime = 30f, SpawnerPrefab = robots.gameObject, Count = 1 });
        }

        /// <summary>An inactive spawner prefab with the circle of clear space it needs on the field.</summary>
        private static GameObject Nest(string name)
        {
            var nest = Ui.Prefab(name);
            nest.AddComponent<CircleCollider2D>().radius = 1f;
            return nest;
        }

        /// <summary>A stick at its rest position on the screen.</summary>
        private static Joystick Stick(string name, Transform parent, Vector3 position)
        {
            var go = Ui.Object(name, parent);
            go.AddComponent<Image>();
            go.transform.position = position;
            return go.AddComponent<Joystick>();
        }

        /// <summary>
        /// The Pause button pauses and opens the popup (which holds the pause); Return closes it and starts the
        /// countdown that resumes; Menu leaves. Escape and the app going to the background act through them.
        /// </summary>
        private static Afterpause BuildPause(Transform canvas, GameStatManager stats)
        {
            var root = Ui.Object("PauseGui", canvas);
            var pause = root.AddComponent<GUI_Pause>();
            root.AddComponent<ApplicationPauser>();
            pause.PauseButton = Ui.Button("Pause", root.transform);
            var popup = Ui.Object("PausePopup", root.transform);
            popup.SetActive(false);
            popup.AddComponent<PauseLock>();
            popup.AddComponent<GuiAdBanner>().Position = TypeOfBannerPosition.Bottom;
            // Developer panels: this run's statistics on the HUD (redrawn while playing), a tip picked at random in the pause.
            Ui.Text("Statistics", canvas, "").gameObject.AddComponent<GuiStatistics>().Stats = stats;
            var tips = Ui.Object("Tips", popup.transform);
            Ui.Text("TipMove", tips.transform, "Keep moving while you shoot.");
            Ui.Text("TipLoot", tips.transform, "Walk over the loot to take it.");
            tips.AddComponent<GuiTipManager>();
            popup.AddComponent<GuiAdInterstitial>().Delay = 1f;
            pause.PausePopup = popup;
            pause.ReturnButton = Ui.Button("Return", popup.transform);
            Ui.Button("Menu", popup.transform).gameObject.AddComponent<GuiLoadMenuButton>();

            var gui = Ui.Object("BattlezoneGui", canvas);
            gui.AddComponent<GuiBattlezoneManager>();
            var countdown = Ui.Object("Afterpause", gui.transform);
            countdown.SetActive(false);
            var afterpause = countdown.AddComponent<Afterpause>();
            afterpause.CountdownText = Ui.Text("Countdown", countdown.transform, "");

            pause.PauseButton.onClick.AddListener(pause.SetPause);
            pause.PauseButton.onClick.AddListener(() => popup.SetActive(true));
            pause.ReturnButton.onClick.AddListener(() => popup.SetActive(false));
            pause.ReturnButton.onClick.AddListener(afterpause.Show);
            return afterpause;
        }
    }
}
