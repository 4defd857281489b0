using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a one-shot click over the looping background clip, then restores the loop.
/// </summary>
public class click : MonoBehaviour {
	private AudioClip defaultClip;
	private AudioSource audio;
	public AudioClip sound_touch;
	
	// Use this for initialization
	void Start () {
		audio= GetComponent<AudioSource>();
		audio.volume= 1.0f;
		defaultClip=audio.clip;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Play_ButtonClickSound()
	{
		// A click while the click itself plays is dropped; over the looping default it plays.
		if(!audio.isPlaying || audio.clip==defaultClip)
		{
			audio.clip=sound_touch;
			audio.volume=1;
			audio.loop=false;
			audio.Play ();
			StartCoroutine("waitSeconds");
		}
	}
	
	/// <summary>
	/// Restores the looping default clip 0.1 seconds after the click starts, cutting a longer click
	/// short.
	/// </summary>
	public IEnumerator waitSeconds()
	{
		yield return new WaitForSeconds (0.1f);
		audio.clip=defaultClip;
		audio.loop=true;
		audio.Play();
	}
}
