/*
 * Pickup that fills the screen with explosions. On activation it shakes the camera for ShakeTime
 * and spawns Count explosion prefabs at random points around the view, each scaled randomly
 * between MinScale and MaxScale. Start must have found the CameraFollower2D before the explosions
 * begin.
 */
using Altevel;
using System.Collections;
using UnityEngine;

public class Napalm : MonoBehaviour, IPlayerActivatable
{
    public GameObject BazookaExplosion;
    public int Count = 10;
    public float DelayMaxTime = 0.25f;
    public float DoubleProbability = 0.33f;
    public float MinScale = 0.1f;
    public float MaxScale = 3;
    public float OutsidePercents = 1.25f;
    public float ShakeTime = 3f;

    public bool ExplodeThis;

    private CameraFollower2D cam;

    void Start ()
    {
        cam = FindObjectOfType<CameraFollower2D>();
    }

    private IEnumerator Explode()
    {
        StartCoroutine(cam.CameraShake(ShakeTime, 0.75f));

        for (int i = 0; i < Count; i++)
        {
            Vector2 pos = GetRandomPos();

            var go = Instantiate(BazookaExplosion, pos, Quaternion.identity);
            go.transform.localScale = Vector3.Lerp(Vector3.one * MinScale, Vector3.one * MaxScale, UnityEngine.Random.value);
            // About DoubleProbability of the time, the next explosion appears in the same frame;
            // otherwise a random wait of up to DelayMaxTime follows. With 0.33, roughly two in
            // three explosions are followed by a wait.
            if (UnityEngine.Random.value > DoubleProbability)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0, DelayMaxTime));
            }
        }
    }

    /// <summary>
    /// Picks a point in a box around the main camera, OutsidePercents times the size of its view.
    /// For example, an orthographic size of 5, an aspect of 2 and 1.25 give x within ±12.5 and y
    /// within ±6.25.
    /// </summary>
    public Vector2 GetRandomPos()
    {
        Camera cam = Camera.main;
        return cam.transform.position + new Vector3(UnityEngine.Random.Range(-cam.aspect * cam.orthographicSize * OutsidePercents, cam.aspect * cam.orthographicSize * OutsidePercents), UnityEngine.Random.Range(-cam.orthographicSize * OutsidePercents, cam.orthographicSize * OutsidePercents));
    }

    public void ExplodeAll()
    {
        StartCoroutine(Explode());
    }

    /// <summary>
    /// As a pickup's effect, the napalm goes off when the player takes it.
    /// </summary>
    public void Activate(Player player)
    {
        ExplodeAll();
    }
}
