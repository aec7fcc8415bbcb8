/*
 * Spawns a burst of Count mobs, each of a random type from MobTypes, Delay seconds after every
 * enable. OnEnable schedules the parameterless SpawnRange by name with Invoke, and that method
 * forwards to SpawnRange(int). IsStopped is checked when the burst fires, not when it is
 * scheduled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Altevel
{
    public class MobSpawnerObjectOnceOnEnable : MobSpawnerObjectBase, ISpawner
    {
        public float Delay;
        public int Count = 10;

        /// <summary>
        /// This is the default pool unless the inspector overrides it. Each pick is uniform, so a
        /// type listed twice is twice as likely.
        /// </summary>
        public TypeOfMob[] MobTypes = new[]
        {
            TypeOfMob.Moon_1Greengo, TypeOfMob.Moon_2Mozg, TypeOfMob.Moon_3Sponge, TypeOfMob.Moon_4Crabs,
            TypeOfMob.Moon_5Roller, TypeOfMob.Moon_6Robot, TypeOfMob.Moon_7Veget, TypeOfMob.Moon_8Worm
        };


        private void OnEnable()
        {

            Invoke("SpawnRange", Delay);
        }

        protected void SpawnRange()
        {
            SpawnRange(Count);
        }

        public void SpawnRange(int count)
        {
            if (IsStopped)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                var randomIndex = UnityEngine.Random.Range(0, MobTypes.Length);
                TypeOfMob typeOfMob = MobTypes[randomIndex];
                Spawn(typeOfMob);
            }
        }

        public List<TypeOfMob> GetMobTypes()
        {
            return MobTypes.ToList();
        }
    }
}
