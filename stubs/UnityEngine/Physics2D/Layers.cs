// Stand-in for the project's layer table (Tags and Layers settings) that LayerMask.NameToLayer/GetMask read.
namespace UnityEngine
{
    internal static class LayerTable
    {
        internal static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Players", "Mobs", "FlyMobs", "Bullets", "Obstacles", "IgnorBulletObst", "PlayerFriendly",
        };

        internal static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : System.Array.IndexOf(Names, name); }
    }
}
