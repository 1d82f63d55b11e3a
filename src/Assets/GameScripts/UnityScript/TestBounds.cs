/*
 * Prints the minimum x of this object's renderer bounds to the console every frame.
 */
using System;

[Serializable]
public class TestBounds : UnityEngine.MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		UnityEngine.MonoBehaviour.print (this.renderer.bounds.min.x);
	}

	public virtual void Main ()
	{
	}
}
