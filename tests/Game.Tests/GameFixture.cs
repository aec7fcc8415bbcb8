using System;
using System.IO;
using System.Linq;
using Altevel;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The start in a temporary data folder, driven by typed commands.</summary>
    public sealed class GameFixture : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private Commands commands;

        public GameFixture()
        {
            Directory.CreateDirectory(this.folder);
            this.Start();
        }

        private void Start()
        {
            EngineHost.DataFolder = this.folder;
            EngineHost.Reset();
            Builders.RegisterAll();
            this.commands = new Commands(this.output);
            this.commands.Start();
        }

        /// <summary>Quits and starts again with the same saved data.</summary>
        public void Restart()
        {
            this.commands.Dispose();
            this.Start();
        }

        /// <summary>Runs the lines and gives what they printed.</summary>
        public string Run(params string[] lines)
        {
            var from = this.output.ToString().Length;
            this.commands.RunAll(lines);
            return this.output.ToString().Substring(from);
        }

        /// <summary>The battle zone with only the mobs a test brings: the spawners are gone.</summary>
        public static GameFixture Battlezone(params string[] before)
        {
            var game = new GameFixture();
            game.Run(before);
            Assert.Contains("scene: L1Battlezone", game.Run("tap Play", "tap Battlezone"));
            UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<MobSpawnerObject>());
            UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<SpawnerOfSpawners>());
            return game;
        }

        /// <summary>A mob of the type placed at (x, y).</summary>
        public static MobComponent Spawn(TypeOfMob type, float x, float y)
        {
            var before = UnityEngine.Object.FindObjectsOfType<MobComponent>();
            MobsManager.Instance.Spawn(type, new Vector3(x, y, 0));
            return UnityEngine.Object.FindObjectsOfType<MobComponent>().Except(before).Single();
        }

        /// <summary>Kills the mob as a hit of its own kind would.</summary>
        public static void Kill(MobComponent mob)
        {
            float amount = 1000;
            mob.LifeModule.ReceiveDamage(mob.DamageModule, ref amount);
        }

        public void Dispose()
        {
            this.commands.Dispose();
            EngineHost.Reset();
            Directory.Delete(this.folder, true);
        }
    }
}
