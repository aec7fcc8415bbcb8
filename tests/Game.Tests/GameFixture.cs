using System;
using System.IO;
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

        public void Dispose()
        {
            this.commands.Dispose();
            EngineHost.Reset();
            Directory.Delete(this.folder, true);
        }
    }
}
