/*
 * Spawns mobs through MobsManager at random points on a rectangle around the main camera's view.
 * Awake starts three coroutines that share fields. One spawns every SpawnRate seconds, one raises
 * spawnCount every CountIncreaseRate seconds, and one shrinks SpawnRate until it reaches
 * SpawnRateLimit. Spawn and SpawnAlot act as one-shot inspector buttons read in Update.
 */
using System.Collections;
using Altevel;
using UnityEngine;

[ExecuteInEditMode]
public class HiveTest : MonoBehaviour
{
    [Header("Other")]
    public MobsManager Hive;
    public bool SpawnAlot;
    private bool cachedSpawnPeriodicaly;
    public bool Spawn;
    public TypeOfMob SpawnMobType;
    private float y;

    [Header("Parameters")]
    public float SpawnRateIncreaseRate = 10;
    public int SpawnRateMaxIncreasePercents = 10;
    public float SpawnRateLimit = 0.75f;
    public float CountIncreaseRate = 30;

    public float SpawnRate = 0.1f;
    [HideInInspector]
    public Vector2 Offset = Vector2.one;
    public float CameraOffset = 3;

    public bool ShowBordersInEditor = true;

    private int spawnCount = 1;


    protected virtual void Awake()
    {
        StartCoroutine(SpawnCoroutine());
        StartCoroutine(CountIncreaser());
        StartCoroutine(SpawnRateIncreaser());
    }

    private IEnumerator SpawnRateIncreaser()
    {
        var prevIncrease = Time.time;

        spawnCount = 1;
        while (true)
        {
            if (Time.time - prevIncrease > SpawnRateIncreaseRate)
            {
                // The int overload excludes the upper bound, so with the default of 10 the cut is
                // 0 to 9 percent; a roll of 7 turns 2.0 into 1.86.
                var curPercents = (float)Random.Range(0, SpawnRateMaxIncreasePercents);
                SpawnRate *= 1f - (curPercents / 100f);
                // With the field defaults (SpawnRate 0.1, limit 0.75), the first step is already
                // below the limit, so SpawnRate is raised to 0.75 and the coroutine ends.
                if (SpawnRate < SpawnRateLimit)
                {
                    SpawnRate = SpawnRateLimit;
                    yield break;
                }
                prevIncrease = Time.time;
            }
            yield return null;
        }
    }

    private IEnumerator CountIncreaser()
    {
        var prevIncrease = Time.time;
        spawnCount = 1;
        while (true)
        {
            if (Time.time - prevIncrease > CountIncreaseRate)
            {
                spawnCount++;
                prevIncrease = Time.time;
            }
            yield return null;
        }
    }

    private IEnumerator SpawnCoroutine()
    {
        var prevSpawnTime = Time.time;
        while (true)
        {
            if (Time.time - prevSpawnTime > SpawnRate)
            {
                // Each tick spawns between 1 and spawnCount mobs inclusive. With CountIncreaseRate
                // 30, spawnCount reaches 4 after about 90 seconds.
                var curSpawn = Random.Range(1, spawnCount + 1);

                for (int i = 0; i < curSpawn; i++)
                {
                    Hive.Spawn(GetRandomMobType(), GetRandomPositionOnRect());
                }
                prevSpawnTime = Time.time;
            }
            yield return null;
        }
    }

    public void SpawnMany(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Hive.Spawn(GetRandomMobType(), GetRandomPositionOnRect());
        }
    }

    private TypeOfMob GetRandomMobType()
    {
        var values = System.Enum.GetValues(typeof(TypeOfMob));
        return (TypeOfMob)values.GetValue(Random.Range(0, values.Length));
    }

    protected virtual void Update()
    {
        if (Spawn)
        {
            // Clearing the toggle first makes each tick spawn once; because of ExecuteInEditMode,
            // this also works outside play mode.
            Spawn = false;
            Hive.Spawn(SpawnMobType, GetRandomPositionOnRect());
        }

        if (SpawnAlot)
        {
            SpawnAlot = false;
            // Runs 50 times, from -25 to 24.
            for (int i = -25; i < 25; i++)
            {
                Hive.Spawn(SpawnMobType, GetRandomPositionOnRect());
            }
            y += Offset.y;
        }
    }

    private Vector2 GetRandomPositionOnRect()
    {
        // The rectangle is the orthographic view grown by CameraOffset on every side. With
        // orthographicSize 5, CameraOffset 3 and aspect 1.5, it is 24 wide and 16 tall.
        var center = Camera.main.transform.position;
        Vector2 size = new Vector2(
            (Camera.main.orthographicSize + CameraOffset) * Camera.main.aspect * 2, 
            (Camera.main.orthographicSize + CameraOffset) * 2);
        var point = new Vector2();

        // Index 0 picks the top edge, 1 the right, 2 the bottom and 3 the left; the point lies at
        // a random spot along that edge.
        var spawnLocationIndex = Random.Range(0, 4);
        switch (spawnLocationIndex)
        {
            case 0:
                point.x = Random.Range(0, size.x) - size.x / 2;
                point.y = size.y / 2;
                break;
            case 1:
                point.x = size.x / 2;
                point.y = Random.Range(0, size.y) - size.y / 2;
                break;
            case 2:
                point.x = Random.Range(0, size.x) - size.x / 2;
                point.y = -size.y / 2;
                break;
            case 3:
                point.x = -size.x / 2;
                point.y = Random.Range(0, size.y) - size.y / 2;
                break;
        }

        return (Vector2)center + point;
    }
}
