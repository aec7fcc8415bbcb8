/*
 * Test helper for spawning mobs. One frame after start, if SpawnOnAwake is set, it spawns every
 * Mobs entry Count times and equips Weapon. With Invulnerability also set, it turns on the cheat
 * flag and sets the default Defence to 9999. While running, pressing an entry's key spawns its
 * group again, and V reloads the scene.
 */
using Altevel;
using System.Collections;
using UnityEngine;

public class TestSpawner : MonoBehaviour
{
    public SpawnStruct[] Mobs;
    public bool SpawnOnAwake;
    public bool Invulnerability;
    public TypeOfWeapon Weapon;
    
	private IEnumerator Start ()
    {
        // Defers the setup by one frame.
        yield return null;

        if(SpawnOnAwake)
        {
            foreach(SpawnStruct mob in Mobs)
            {
                for(int i = 0; i < mob.Count; i++)
                {
                    Singleton<MobsManager>.Instance.SpawnOnField(mob.Mob);
                }
            }

            Singleton<Player>.Instance.SetWeapon(Weapon);
            if(Invulnerability)
            {
                Singleton<Cheats>.Instance.IsInvulnerable = true;
                Singleton<Player>.Instance.Defence.SetDefaultValue(9999);
            }
        }
    }

    void Update ()
    {
        for(int i = 0; i < Mobs.Length; i++)
        {
            // Every entry whose key went down this frame spawns its full Count.
            if (Input.GetKeyDown(Mobs[i].Key))
            {
                for (int j = 0; j < Mobs[i].Count; j++)
                {
                    Singleton<MobsManager>.Instance.SpawnOnField(Mobs[i].Mob);
                }
            }
        }
        
        if (Input.GetKeyDown(KeyCode.V))
        {
            AmSceneManager.ReloadScene();
        }
    }
}
