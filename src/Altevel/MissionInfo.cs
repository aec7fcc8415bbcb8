/*
 * Holds one mission's configuration and saved state: its name, its location, its type, its reward
 * and a Progress value. In Progress, -1 means locked and 0 or more means unlocked. MissionManager
 * fills LocationName, raises Progress and serializes these objects, and Scene joins the two names
 * into the scene to load.
 */
using System;
using UnityEngine;

namespace Altevel
{

    [Serializable]
    public class MissionInfo
    {
        [Header("Names")]
        public string MissionName = string.Empty;

        [HideInInspector]
        public string LocationName = string.Empty;

        public TypeOfMission MissionType = TypeOfMission._KillMobs;

        [Header("Mission data")]
        public int Count;

        /// <summary>
        /// -1 means locked and Unlock sets 0. SetProgress never lowers this value.
        /// </summary>
        [Header("Progress")]
        public int Progress = -1;

        [Header("Reward")]
        public AlienMassacreStore.TypeOfCurrency TypeOfCurrency;

        [SerializeField]
        protected int RewardCount;

        public TypeOfWeapon RewardedWeapon;

        public MissionInfo()
        {

        }

        public MissionInfo(string location, string name)
        {
            LocationName = location;
            MissionName = name;
        }

        public int GetRewardCount()
        {
            // The full reward is paid while Progress is below 1. After that the reward is a tenth,
            // rounded, so 250 becomes 25.
            if (Progress < 1)
            {
                return RewardCount;
            }

            return Mathf.RoundToInt(RewardCount * 0.1f);
        }

        public bool IsPlayed;

        public bool IsUnlocked
        {
            get { return Progress != -1; }
        }

        public string Scene
        {
            // No separator is added between the two names.
            get { return LocationName + MissionName; }
        }

        public void SetProgress(int progress)
        {
            // Progress only rises here. An equal or lower value is ignored, so Unlock on a mission
            // with Progress 2 leaves it at 2.
            if (Progress < progress)
            {
                Progress = progress;
            }
        }

        public void Unlock()
        {
            SetProgress(0);

        }

        public string GetMissionDescription()
        {
            var key = MissionType.ToString();
            var description = string.Empty;
            // A failed lookup is logged, and the empty description is returned in place of the
            // exception.
            try
            {
                description = Lean.LeanLocalization.GetTranslation(key).Text;
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

            return description;
        }

        public static bool IsNullOrEmpty(MissionInfo m)
        {
            if (m == null)
            {
                return true;
            }

            // A mission lacking either name counts as empty, which is how the placeholders built
            // by MissionManager.GetMissionInfo are recognised.
            return string.IsNullOrEmpty(m.LocationName) || string.IsNullOrEmpty(m.MissionName);
        }

        public MissionInfo Clone()
        {
            // This is a shallow copy, so assigning fields on the clone does not change the stored
            // instance.
            return (MissionInfo)MemberwiseClone();
        }

    }
}
