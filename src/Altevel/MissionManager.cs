/*
 * Owns the ordered list of locations and their missions, persists their Progress and IsPlayed
 * flags in EncryptedPrefs as JSON, and decides which mission unlocks next. Awake stamps each
 * mission with its location's name. It then either writes a first save with the opening mission
 * unlocked or merges the stored save into the inspector list by position. SetMissionProgress
 * unlocks the following mission, possibly in the next location, and saves. StartMission loads a
 * mission's scene and raises MissionStarted, and CurrentMissionInfo tracks the mission in play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Resource]MissionManager")]
    public class MissionManager : Singleton<MissionManager>
    {

        /// <summary>
        /// This wrapper is serialized by JsonUtility. Only the locations list ends up in the stored
        /// JSON, because the other two fields are NonSerialized.
        /// </summary>
        private class MissionsData
        {
            public List<Location> locations = new List<Location>();

            [NonSerialized] [Obsolete] public float SecondTimeCoef = 0.1f;

            [NonSerialized]
            [Obsolete]
            public string CurrentVersion = "1.0";
        }

        private const string PREFS_KEY = "MissionManager";

        /// <summary>
        /// Set on start-up to the furthest unlocked mission, then replaced by each newly unlocked
        /// or started mission.
        /// </summary>
        public MissionInfo CurrentMissionInfo;

        /// <summary>
        /// This is both the inspector configuration and the live state: Load copies saved values
        /// into these objects, and Save writes this same list.
        /// </summary>
        [SerializeField] private List<Location> locations = new List<Location>();
        public event Action<Location> LocationUnlocked;

        public event Action<MissionInfo> MissionStarted;

        protected override void Awake()
        {
            base.Awake();
            InitializePrefs();
        }

        private void InitializePrefs()
        {
            // LocationName is hidden from the inspector, so it is filled here before Scene,
            // GetLocation or GetIndexOf are used on any mission.
            foreach (Location location in locations)
            {
                foreach (MissionInfo missionInfo in location.Infos)
                {
                    missionInfo.LocationName = location.Name;
                }
            }

            var data = EncryptedPrefs.GetString(PREFS_KEY, string.Empty);
            // "{}" counts as no save. The locations configured in the inspector are written out as
            // the first save, their first missions unlocked.
            if (string.IsNullOrEmpty(data) || data == "{}")
            {
                UnlockFirstMissions();
                Save();
            }
            else
            {
                Load();
            }

            CurrentMissionInfo = GetLastOpenedMission();
        }

        [ContextMenu("Save misssions")]
        public void Save()
        {
            var missionsData = new MissionsData();
            // The live list is serialized directly, with no copy made.
            missionsData.locations = this.locations;

            string jsonString = JsonUtility.ToJson(missionsData);
            EncryptedPrefs.SetString(PREFS_KEY, jsonString);
        }

        public void Load()
        {
            bool isSaveNeeded = false;

            var jsonString = EncryptedPrefs.GetString(PREFS_KEY, string.Empty);
            // Saved and configured missions are matched by position, location by location. Extra
            // saved entries are ignored, and configured entries with no saved counterpart keep
            // their inspector values.
            var missionsData = JsonUtility.FromJson<MissionsData>(jsonString);

            var playedLocations = missionsData.locations;

            for (int locationIdx = 0; locationIdx < locations.Count; locationIdx++)
            {
                if (playedLocations.Count <= locationIdx)
                {
                    continue;
                }

                for (int missionIdx = 0; missionIdx < locations[locationIdx].Infos.Count; missionIdx++)
                {
                    if (playedLocations[locationIdx].Infos.Count <= missionIdx)
                    {
                        continue;
                    }

                    // The name check guards against a reordered or edited mission list. On the
                    // first mismatch the whole merge stops, later locations keep their inspector
                    // state, and the save is rewritten from the merged list.
                    if (locations[locationIdx].Infos[missionIdx].MissionName ==
                        playedLocations[locationIdx].Infos[missionIdx].MissionName)
                    {
                        locations[locationIdx].Infos[missionIdx].IsPlayed =
                            playedLocations[locationIdx].Infos[missionIdx].IsPlayed;
                        locations[locationIdx].Infos[missionIdx].Progress =
                            playedLocations[locationIdx].Infos[missionIdx].Progress;
                    }
                    else
                    {
                        isSaveNeeded = true;
                        break;
                    }
                }

                if (isSaveNeeded)
                {
                    break;
                }
            }


            // A save written before the first missions were unlocked leaves them locked; they are
            // unlocked here, so that there is a furthest unlocked mission.
            UnlockFirstMissions();
            var lastOpenedMission = GetLastOpenedMission();
            // If the furthest unlocked mission has Progress above 0, its successor was not yet
            // unlocked in the save, so it is unlocked and saved here. Example: Progress 1 on the
            // third of a location's five missions unlocks the fourth.
            if (lastOpenedMission.Progress > 0)
            {
                isSaveNeeded = true;
                UnlockNext(lastOpenedMission);
            }

            if (isSaveNeeded)
            {
                Save();
            }
        }

        public MissionInfo GetLastOpenedMission()
        {
            // Scans backwards from the last location and last mission, so the first unlocked
            // mission found is the furthest one. The location's IsUnlocked is not consulted here.
            for (int locationIndex = locations.Count - 1; locationIndex >= 0; locationIndex--)
            {
                Location location = locations[locationIndex];
                for (int missionIndex = location.Infos.Count - 1; missionIndex >= 0; missionIndex--)
                {
                    var missionInfo = location.Infos[missionIndex];
                    if (missionInfo.IsUnlocked)
                    {
                        return missionInfo;
                    }
                }
            }

            //по умолчанию первая миссия будет разблокированна. Но по идее этой строчки никогда не будет.
            return null;
        }

        public MissionInfo GetLastOpenedMissionInLocation(Location location)
        {
            // A locked location yields null even if some of its missions have Progress 0 or more.
            if (!location.IsUnlocked)
            {
                return null;
            }
            for (int missionIndex = location.Infos.Count - 1; missionIndex >= 0; missionIndex--)
            {
                var missionInfo = location.Infos[missionIndex];
                if (missionInfo.IsUnlocked)
                {
                    return missionInfo;
                }
            }

            //по умолчанию первая миссия будет разблокированна. Но по идее этой строчки никогда не будет.
            return null;
        }

        public MissionInfo GetMissionInfo(string locationName, int index)
        {
            // An index of -1 or an empty location name yields a fresh placeholder. It is not in
            // the list, and MissionInfo.IsNullOrEmpty reports it as empty.
            if (string.IsNullOrEmpty(locationName) || index == -1)
            {
                return new MissionInfo(locationName, string.Empty);
            }

            var location = GetLocation(locationName);
            // GetLocation returns null for an unknown name, and an index past the end throws
            // ArgumentOutOfRangeException.
            return location.Infos[index];
        }

        public MissionInfo GetMissionInfo(string locationName, string missionName)
        {
            if (string.IsNullOrEmpty(locationName) || string.IsNullOrEmpty(missionName))
            {
                return new MissionInfo(locationName, missionName);
            }
            var location = GetLocation(locationName);
            // The name match ignores case here. First throws InvalidOperationException when no
            // mission matches.
            return location.Infos.First(x => string.Equals(x.MissionName, missionName, StringComparison.OrdinalIgnoreCase));
        }

        public int GetIndexOf(MissionInfo info)
        {
            if (MissionInfo.IsNullOrEmpty(info))
            {
                return -1;
            }
            var location = GetLocation(info.LocationName);
            return GetIndexOf(location, info.MissionName);
        }

        private int GetIndexOf(Location location, string missionNane)
        {
            for (int i = 0; i < location.Infos.Count; i++)
            {
                MissionInfo info = location.Infos[i];
                // Unlike the name lookup in GetMissionInfo, this comparison is case-sensitive. A
                // result of -1 means not found.
                if (info.MissionName == missionNane)
                {
                    return i;
                }
            }

            return -1;
        }

        public Location GetLocation(string locationName)
        {
            // Returns null when no location has that name.
            return locations.FirstOrDefault(x => x.Name == locationName);
        }

        public void StartMission(MissionInfo mission)
        {
            CurrentMissionInfo = mission;

            // The scene and the IsPlayed flag come from the stored instance found by name, so a
            // clone or placeholder passed in still updates saved state. CurrentMissionInfo keeps
            // the object that was passed in.
            var savedInfo = GetMissionInfo(mission.LocationName, mission.MissionName);
            AmSceneManager.LoadMission(savedInfo.Scene);

            OnMissionStarted(savedInfo);

            // Saves only the first time a mission is started.
            if (!savedInfo.IsPlayed)
            {
                savedInfo.IsPlayed = true;
                Save();
            }
        }

        private void UnlockFirstMissions()
        {
            // Throws if there are no locations or the first location has no missions. Unlock never
            // lowers Progress, so a first mission that has already been played keeps its value.
            locations.First().IsUnlocked = true;
            locations.First().Infos.First().Unlock();
        }

        public void SetMissionProgress(MissionInfo info, int progress)
        {
            // Assigns directly, unlike MissionInfo.SetProgress, so a lower value overwrites a
            // higher one.
            info.Progress = progress;
            UnlockNext(info);

            Save();

        }

        /// <summary>
        /// Finds the mission's index by name, then unlocks the next mission in the same location
        /// and makes it current. After a location's last mission, the first mission of the next
        /// location is unlocked only if that location is already IsUnlocked, and then
        /// LocationUnlocked fires. Otherwise, including after the final location, EndOfGameLine
        /// runs and CurrentMissionInfo stays as it was.
        /// </summary>
        private void UnlockNext(MissionInfo mi)
        {
            Location location = GetLocation(mi.LocationName);
            int currentMissionIndex = GetIndexOf(location, mi.MissionName);

            currentMissionIndex++;

            if (currentMissionIndex != location.Infos.Count)
            {
                location.Infos[currentMissionIndex].Unlock();
                CurrentMissionInfo = location.Infos[currentMissionIndex];
            }
            else
            {
                var currentLocationIndex = locations.IndexOf(location);
                currentLocationIndex++;

                if (currentLocationIndex == locations.Count)
                {
                    EndOfGameLine();
                }
                else
                {
                    location = locations[currentLocationIndex];
                    if (!location.IsUnlocked)
                    {
                        EndOfGameLine();
                    }
                    else
                    {
                        location.Infos[0].Unlock();
                        CurrentMissionInfo = location.Infos[0];

                        OnLocationUnlocked(location);
                    }
                }
            }
        }

        protected void OnLocationUnlocked(Location obj)
        {
            Action<Location> handler = LocationUnlocked;
            if (handler != null) handler(obj);
        }

        private void EndOfGameLine()
        {

        }

        [ContextMenu("ClearPrefs")]
        private void ClearPrefs()
        {
            // InitializePrefs treats an empty string as no save, so the next start writes a fresh
            // first save.
            EncryptedPrefs.SetString(PREFS_KEY, string.Empty);
        }

        public int GetLocationIndex(string locationName)
        {
            // Returns -1 when no location has that name.
            return locations.FindIndex(x => x.Name == locationName);
        }

        protected virtual void OnMissionStarted(MissionInfo obj)
        {
            var handler = MissionStarted;
            if (handler != null) handler(obj);
        }
    }
}
