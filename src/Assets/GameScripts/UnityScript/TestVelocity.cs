/*
 * Counts started instances in a static counter shared by all instances, and each frame copies that
 * count into the serialized check field.
 */
using System;

[Serializable]
public class TestVelocity : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static int cnt;
	public int check;

	public virtual void Start ()
	{
		++cnt;
	}

	public virtual void Update ()
	{
		check = cnt;
	}

	public virtual void Main ()
	{
	}
}
