/*
 * Spawns Count mobs of one type through MobsManager.SpawnOnCameraRect, either on request or once
 * in Start when SpawnOnEnable is set. GetMobTypes reports that single type.
 */
using System.Collections.Generic;
using Altevel;
using UnityEngine;

public class MobSpawnerOnCamera : MonoBehaviour, ISpawner
{
    public TypeOfMob Mob;
    public bool SpawnOnEnable;
    public int Count = 10;

    // Use this for initialization
    void Start () {
        if (SpawnOnEnable)
        {
            Spawn();
        }

    }

    public void Spawn()
    {
        for (int i = 0; i < Count; i++)
        {
            MobsManager.Instance.SpawnOnCameraRect(Mob);    
        }
    }

    public List<TypeOfMob> GetMobTypes()
    {
        return new List<TypeOfMob>() {Mob};
    }
}
