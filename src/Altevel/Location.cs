using System;
using System.Collections.Generic;

namespace Altevel
{
    /// <summary>
    /// One location of the map: its name, its missions in order and whether it is open.
    /// Configured in the MissionManager prefab and saved with the mission progress.
    /// </summary>
    [Serializable]
    public class Location
    {
        public string Name = string.Empty;

        public List<MissionInfo> Infos = new List<MissionInfo>();

        public bool IsUnlocked;
    }
}
