using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A debug spawn of TestSpawner: Count mobs of the kind, at start or on the key.
    /// </summary>
    [Serializable]
    public struct SpawnStruct
    {
        public TypeOfMob Mob;
        public int Count;
        public KeyCode Key;
    }
}
