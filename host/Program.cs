/*
 * Picks the data folder, resets the engine host, registers the scene builders, and then feeds
 * console lines to Commands until input ends or a command asks to stop.
 */
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>The start: builds the scenes in code, loads the main menu and reads typed commands.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var data = Environment.GetEnvironmentVariable("GAME_DATA");
            // The bound i + 1 < args.Length skips a trailing "--data" that has no value, and a
            // later "--data" overrides an earlier one.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            if (string.IsNullOrEmpty(data))
            {
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "topdown-shooter");
            }
            Directory.CreateDirectory(data);
            EngineHost.DataFolder = data;
            // The reset comes before registration so that the builders register on fresh state.
            EngineHost.Reset();
            Builders.RegisterAll();

            using (var commands = new Commands(Console.Out))
            {
                commands.Start();
                string line;
                // The loop ends at end of input (ReadLine returns null) or when Execute returns
                // false.
                while ((line = Console.ReadLine()) != null && commands.Execute(line))
                {
                }
            }
        }
    }
}
