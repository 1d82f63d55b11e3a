/*
 * Component whose Start and Update callbacks do nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateVoiceSource : MonoBehaviour {
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
