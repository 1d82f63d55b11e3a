/*
 * Plays the object's AudioSource after an optional delay in seconds, then destroys the GameObject
 * once playback stops.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class UpdateSndSource : MonoBehaviour {
	public float delay;
	private AudioSource audioSrc;
	private bool playFlag;
	
	public virtual IEnumerator Start ()
	{
		playFlag = false;
		if (delay != 0) {
			yield return new WaitForSeconds(delay);
		}
		audioSrc = (AudioSource) GetComponent(typeof(AudioSource));
		audioSrc.Play();
		playFlag = true;
		yield break;
	}
	
	public virtual void Update ()
	{
		// playFlag keeps audioSrc from being read until Start has assigned it and started
		// playback.
		if (playFlag && !audioSrc.isPlaying) {
			Destroy(gameObject);
		}
	}
}
