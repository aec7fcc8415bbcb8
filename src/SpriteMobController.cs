/*
 * Marks the mob dead on any trigger contact. The next Update then sets the animator's isDeath flag
 * and plays the AudioSource once, guarded by playingAudio.
 */
using UnityEngine;

public class SpriteMobController : MonoBehaviour
{
	public bool isDeath = false;
	public bool playingAudio = true;
	public int NumberMob = 0;
	public Animator anim;


	// Use this for initialization
	void Start()
	{
		anim.SetInteger("NumberMob", NumberMob);
	}

	// Update is called once per frame
	void Update()
	{

		AudioSource attackAudio = GetComponent<AudioSource>();
		if (isDeath)
		{
			if (playingAudio)
			{
				anim.SetBool("isDeath", isDeath);
				attackAudio.Play();
				playingAudio = false;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		isDeath = true;
	}
}
