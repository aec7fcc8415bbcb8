using System.Collections.Generic;
using System.Reflection;
using Altevel;
using UnityEngine;

namespace Host
{
    /// <summary>"[Resource]MissionManager": the locations with their missions; the first mission is open.</summary>
    public static class MissionManagerPrefab
    {
        /// <summary>Each location's name, then its missions' names.</summary>
        public static readonly string[][] Locations =
        {
            new[] { "L1", "M1", "M2", "M3" },
            new[] { "L2", "M1", "M2", "M3" },
        };

        public static Object Build()
        {
            var manager = new GameObject("[Resource]MissionManager").AddComponent<MissionManager>();
            manager.IsDontDestroyable = true;
            var locations = new List<Location>();
            foreach (var names in Locations)
            {
                var location = new Location { Name = names[0] };
                for (int i = 1; i < names.Length; i++)
                {
                    location.Infos.Add(new MissionInfo(names[0], names[i]));
                }
                locations.Add(location);
            }
            locations[0].Infos[0].Progress = 0;
            typeof(MissionManager).GetField("locations", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, locations);
            return manager.gameObject;
        }
    }
}
