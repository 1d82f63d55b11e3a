/*
 * Gives the body one torque of 20 at start, scaled to a 0.0166 s physics step.
 */
using UnityEngine;

[System.Serializable]
public class AddRandomForce : MonoBehaviour {


	public virtual void Start () {
		
		rigidbody2D.AddTorque(20*(0.0166f/Time.fixedDeltaTime));

	}
	
}
