namespace Altevel
{
    /// <summary>
    /// Keys of the help phrases in the localisation data.
    /// </summary>
    public static class LocalizationKeys
    {
        public const string ProtectObjects = "ProtectObjects";
        public const string MobsFuckOff = "MobsFuckOff";
    }
}
