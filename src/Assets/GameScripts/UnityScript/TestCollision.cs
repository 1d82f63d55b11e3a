/*
 * On start, sets the attached hinge joint's spring and damper to 0.01 and turns its spring on.
 */
using System;

[Serializable]
public class TestCollision : UnityEngine.MonoBehaviour
{
	public virtual void Start ()
	{
		var damper = 0.01f;
		// The spring settings are a struct copy, so each change is written back to the joint or it
		// would be lost.
		var j = hingeJoint.spring;
		j.damper = damper;
		hingeJoint.spring = j;
		var spring = 0.01f;
		var j2 = hingeJoint.spring;
		j2.spring = spring;
		hingeJoint.spring = j2;
		hingeJoint.useSpring = true;
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
