using System.Collections.Generic;
using ObjectsPool;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Spawns the mobs of the run from pools, each kind from the prefab in Resources named after
    /// its TypeOfMob, and counts the run time the spawners follow.
    /// </summary>
    public class MobsManager : Singleton<MobsManager>
    {
        /// <summary>
        /// Extra spawn rate: 0.5 makes the timed spawners spawn 1.5 times as often.
        /// </summary>
        public float AdditionalSpawnModifier;

        private readonly Dictionary<TypeOfMob, MobComponent> prefabs = new Dictionary<TypeOfMob, MobComponent>();

        /// <summary>
        /// Seconds of game time since the run began; it stands still while the game is paused.
        /// </summary>
        public float RunTime { get; private set; }

        protected virtual void Update()
        {
            RunTime += Time.deltaTime;
        }

        /// <summary>
        /// Takes an inactive mob of the kind from its pool (or a new copy), places it and turns it
        /// on; its modules then refill its health and pick its target.
        /// </summary>
        public void Spawn(TypeOfMob typeOfMob, Vector3 position)
        {
            MobComponent prefab;
            if (!prefabs.TryGetValue(typeOfMob, out prefab))
            {
                prefab = Resources.Load<MobComponent>(typeOfMob.ToString());
                prefabs[typeOfMob] = prefab;
            }

            ObjectPool.GetComponent(prefab, position, Quaternion.identity, true, true);
            var spawned = Singleton<GameStatManager>.Instance.SessionStatistic.SpawnedMobs;
            spawned[(int)typeOfMob] = spawned.GetSafe((int)typeOfMob) + 1;
        }

        public void SpawnOnField(TypeOfMob typeOfMob)
        {
            Spawn(typeOfMob, Singleton<Field>.Instance.GetRandomPositionOnField());
        }

        public void SpawnOnCameraRect(TypeOfMob typeOfMob)
        {
            Spawn(typeOfMob, Singleton<Field>.Instance.GetRandomPositionOnCamera(Vector2.one * 2));
        }
    }
}
