using System.Collections.Generic;

namespace Altevel
{
    /// <summary>
    /// An object that spawns mobs; it tells which kinds of mob it spawns.
    /// </summary>
    public interface ISpawner
    {
        List<TypeOfMob> GetMobTypes();
    }
}
