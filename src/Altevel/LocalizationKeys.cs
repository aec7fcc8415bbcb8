/*
 * Keys of the mission help phrases, held as constants so callers name them in code.
 */
namespace Altevel
{
    /// <summary>
    /// Keys of the help phrases in the localisation data.
    /// </summary>
    public static class LocalizationKeys
    {
        /// <summary>
        /// Each value repeats its constant's name and must match an entry in the localisation data.
        /// Renaming a constant keeps its value, but editing a string breaks the lookup.
        /// </summary>
        public const string ProtectObjects = "ProtectObjects";
        public const string MobsFuckOff = "MobsFuckOff";
        public const string KillBigFatMob = "KillBigFatMob";
        public const string FindDestroySpawners = "FindDestroySpawners";
        public const string FindRestOfSpawners = "FindRestOfSpawners";
        public const string TakeCollectionItem = "TakeCollectionItem";
        public const string PlaceCollectionItem = "PlaceCollectionItem";
        public const string CollectRestOfItems = "CollectRestOfItems";
        public const string StayAndRecovery = "StayAndRecovery";
        public const string GoAndRecovery = "GoAndRecovery";
    }
}
