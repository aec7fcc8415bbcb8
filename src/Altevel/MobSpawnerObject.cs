/*
 * Spawns mobs from a list of MobSpawnData entries. Each frame, unless IsStopped is set, every
 * entry checks its own timer against MobsManager.RunTime and spawns its type through the base
 * Spawn when due, so each entry spawns at most once per frame. SpawnRange instead spawns a set
 * number at once, each of a uniformly random entry's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Altevel
{
    public class MobSpawnerObject : MobSpawnerObjectBase, ISpawner
    {
        [SerializeField] public MobSpawnData[] spawnDatas;

        public void SpawnRange(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // The integer overload of Range excludes its upper bound, so every index it
                // returns is within the array.
                var randomIndex = UnityEngine.Random.Range(0, spawnDatas.Length);
                TypeOfMob mobType = spawnDatas[randomIndex].MobType;
                Spawn(mobType);
            }
        }

        protected virtual void Update()
        {
            if (IsStopped)
            {
                return;
            }

            float runTime = MobsManager.Instance.RunTime;
            for (var index = 0; index < spawnDatas.Length; index++)
            {
                if (spawnDatas[index].CheckSpawnTime(runTime))
                {
                    Spawn(spawnDatas[index].MobType);
                }
            }
        }

        public List<TypeOfMob> GetMobTypes()
        {
            return spawnDatas.Select(x => x.MobType).ToList();
        }
    }
}
