/*
 * Each frame, this casts two vertical 2D segments against castFilter, 0.2 left and right of
 * centre, spanning ±0.397 times the y scale. A hit on either counts as contact. Sound and light
 * change only when contact differs from the previous frame's state.
 */
using System;
using UnityEngine;

[Serializable]
public class EnergyField : MonoBehaviour
{

	public AudioSource triggerAudio;
	public LayerMask castFilter;
	public GameObject contactLight;
	private bool trigIsActive;
	private bool oldTrigIsActive;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector2 rayDown;
		Vector2 rayUp;
		Vector2 rayDown2;
		Vector2 rayUp2;
		rayDown = new Vector2(transform.position.x - 0.2f, transform.position.y - 0.397f * transform.localScale.y);
		rayUp = new Vector2(transform.position.x - 0.2f, transform.position.y + 0.397f * transform.localScale.y);
		rayDown2 = new Vector2(transform.position.x + 0.2f, transform.position.y - 0.397f * transform.localScale.y);
		rayUp2 = new Vector2(transform.position.x + 0.2f, transform.position.y + 0.397f * transform.localScale.y);
		if (Physics2D.Linecast(rayDown, rayUp, castFilter) || Physics2D.Linecast(rayDown2, rayUp2, castFilter))
		{
			trigIsActive = true;
		}
		else
		{
			trigIsActive = false;
		}
		// Volumes are rescaled from Globals.loudSound every frame, and the object's own audio
		// source is optional.
		if (audio) audio.volume = 1.4f * Globals.loudSound;
		triggerAudio.volume = 0.6f * Globals.loudSound;
		// Edge-triggered, so Play is not restarted every frame.
		if (trigIsActive != oldTrigIsActive)
		{
			if (trigIsActive)
			{
				triggerAudio.Play();
				contactLight.SetActive(true);
			}
			else
			{
				triggerAudio.Stop();
				contactLight.SetActive(false);
			}
			oldTrigIsActive = trigIsActive;
		}
	}

	public virtual void Main()
	{
	}
}
