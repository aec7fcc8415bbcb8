using System.Collections.Generic;
using Altevel;
using Altevel.AlienMassacreStore;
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
            new[] { "L2", "M1", "M2", "M3", "M4" },
        };

        /// <summary>Each mission's kind, in the order of Locations.</summary>
        public static readonly TypeOfMission[][] Types =
        {
            new[] { TypeOfMission._KillMobs, TypeOfMission._CollectItems, TypeOfMission._DestroySpawners },
            new[] { TypeOfMission._KillBosses, TypeOfMission._StayAlive, TypeOfMission._ProtectObjects, TypeOfMission._RecoverObjects },
        };

        public static Object Build()
        {
            var manager = new GameObject("[Resource]MissionManager").AddComponent<MissionManager>();
            manager.IsDontDestroyable = true;
            var locations = new List<Location>();
            for (int l = 0; l < Locations.Length; l++)
            {
                var names = Locations[l];
                var location = new Location { Name = names[0] };
                for (int i = 1; i < names.Length; i++)
                {
                    // Rewards in coins that grow along the map; the last mission of a location pays bars.
                    // The location name is hidden from the inspector: the manager sets it.
                    var info = new MissionInfo { MissionName = names[i], MissionType = Types[l][i - 1], Count = 5 };
                    bool last = i == names.Length - 1;
                    info.TypeOfCurrency = last ? TypeOfCurrency.Hard : TypeOfCurrency.Soft;
                    Inspector.Set(info, "RewardCount", last ? 5 : 100 * (l + 1) + 50 * i);
                    location.Infos.Add(info);
                }
                locations.Add(location);
            }
            locations[0].Infos[0].Progress = 0;
            // Both locations are open on the map; a mission opens when the one before it is won.
            locations[1].IsUnlocked = true;
            Inspector.Set(manager, "locations", locations);
            return manager.gameObject;
        }
    }
}
