/*
 * Counts frames and, once more than updateInterval seconds of unscaled real time pass, stores
 * their average rate, which OnGUI writes into the GUIText on the same object.
 */
using System;
using UnityEngine;

[Serializable]
public class Fps : MonoBehaviour
{
	public float updateInterval;

	private double lastInterval;

	private int frames;

	private float fps;

	public Fps()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	public virtual void Update()
	{
		frames++;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup > lastInterval + updateInterval)
		{
			// For example, 30 frames over 0.5 seconds gives 60.
			fps = (float)(frames / (realtimeSinceStartup - lastInterval));
			frames = 0;
			lastInterval = realtimeSinceStartup;
		}
	}

	public virtual void OnGUI()
	{
		GetComponent<GUIText>().text = "Fps: " + fps.ToString("f2");
	}

	public virtual void Main()
	{
	}
}
