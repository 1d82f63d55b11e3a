/*
 * A GUI button sets a flag that the next Update turns into one handheld vibration.
 */
using System;

[Serializable]
public class TestVibration : UnityEngine.MonoBehaviour
{
	public bool vibFlag;

	public virtual void Start ()
	{
	}

	public virtual void OnGUI ()
	{
		if (UnityEngine.GUI.Button (new UnityEngine.Rect (0, 10, 300, 152), "Vibrate!")) {
			vibFlag = true;
		}
	}

	public virtual void Update ()
	{
		if (vibFlag) {
			UnityEngine.Handheld.Vibrate ();
		}
		// Cleared every frame, so one button press gives one vibration.
		vibFlag = false;
	}

	public virtual void Main ()
	{
	}
}
