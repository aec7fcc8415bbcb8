/*
 * Places spawner prefabs on the field on a timetable. Once a second, it spawns each entry whose
 * SpawnTime has passed since level load: Count copies of the prefab at random free points on the
 * field. The entry is then marked so it never spawns again. The coroutine keeps running after
 * every entry is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
    public class SpawnerOfSpawners : MonoBehaviour
    {
        public LayerMask Mask;

        [Serializable]
        private struct SpawnerStruct
        {
            public float SpawnTime;
            public GameObject SpawnerPrefab;
            public int Count;

            internal bool isSpawned;
        }

        [SerializeField]
        private List<SpawnerStruct> spawnInfos;

        public void Start()
        {
            StartCoroutine(SpawnCoroutine());
        }        

        private IEnumerator SpawnCoroutine()
        {
            WaitForSeconds wait = new WaitForSeconds(1f);
            while (true)
            {
                for (int i = 0; i < spawnInfos.Count; i++)
                {
                    SpawnerStruct info = spawnInfos[i];
                    if (info.isSpawned || info.SpawnTime > Time.timeSinceLevelLoad)
                        continue;

                    Spawn(info);

                    // SpawnerStruct is a value type, so the changed copy must be written back to
                    // the list. Otherwise the entry would spawn again on the next pass.
                    info.isSpawned = true;

                    spawnInfos[i] = info;
                }

                yield return wait;
            }
        }
        
        private void Spawn(SpawnerStruct info)
        {
            // The radius of the prefab's CircleCollider2D sets how much clear space each copy
            // needs.
            CircleCollider2D circle = info.SpawnerPrefab.GetComponent<CircleCollider2D>();
            for (int i = 0; i < info.Count; i++)
            {
                Vector2 pos = GetAvailablePoint(circle.radius);

                GameObject spawner = Instantiate(info.SpawnerPrefab, pos, Quaternion.identity);
                spawner.SetActive(true);
            }
        }

        /// <summary>
        /// Samples random field positions until it finds one with no collider of Mask inside
        /// radius. There is no limit on the number of attempts.
        /// </summary>
        private Vector2 GetAvailablePoint(float radius)
        {
            Vector2 pos = Vector2.zero;
            bool isLand = false;
            while(!isLand)
            {
                pos = Singleton<Field>.Instance.GetRandomPositionOnField();
                Collider2D other = Physics2D.OverlapCircle(pos, radius, Mask);
                isLand = other == null;
            }
            return pos;
        }
    }
}
