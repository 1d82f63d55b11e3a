/*
 * Each frame, this moves the object to the mean local x and y of six body-part transforms, and
 * records in minPoint and maxPoint the leftmost and rightmost world-space x of their renderers'
 * bounds. Start must fill the renderer array before Update reads it.
 */
using System;
using UnityEngine;

[Serializable]
public class CenterPoint : MonoBehaviour
{

	private Renderer[] elems;
	public Transform head;
	public Transform body;
	public Transform lArm;
	public Transform rArm;
	public Transform lLeg;
	public Transform rLeg;
	public float minPoint;
	public float maxPoint;
	public virtual void Start()
	{
		elems = new Renderer[6];
		elems[0] = head.renderer;
		elems[1] = body.renderer;
		elems[2] = lArm.renderer;
		elems[3] = rArm.renderer;
		elems[4] = lLeg.renderer;
		elems[5] = rLeg.renderer;
		minPoint = 0;
		maxPoint = 0;
	}

	public virtual void Update()
	{
		// Plain mean, e.g. x values 0, 1, 2, 3, 4, 8 give 3; z stays unchanged.
		var newCenter = (head.localPosition.x + body.localPosition.x + lArm.localPosition.x + rArm.localPosition.x + lLeg.localPosition.x + rLeg.localPosition.x) / 6;
		var localPos = transform.localPosition;
		localPos.x = newCenter;
		transform.localPosition = localPos;
		
		var newyCenter = (head.localPosition.y + body.localPosition.y + lArm.localPosition.y + rArm.localPosition.y + lLeg.localPosition.y + rLeg.localPosition.y) / 6;
		localPos = transform.localPosition;
		localPos.y = newyCenter;
		transform.localPosition = localPos;
		
		// Infinite seeds let the first renderer set both extremes.
		minPoint = float.PositiveInfinity;
		maxPoint = float.NegativeInfinity;
		
		foreach (var elem in elems)
		{
			if (elem.bounds.min.x < minPoint) minPoint = elem.bounds.min.x;
			if (elem.bounds.max.x > maxPoint) maxPoint = elem.bounds.max.x;
		}
	}

	public virtual void Main()
	{
	}
}
