/*
 * Each physics step, adds a vertical impulse of y*2.2*fixedDeltaTime, which pushes bodies away
 * from y=0.
 */
using UnityEngine;

[System.Serializable]
public class GravityMatrix : MonoBehaviour {
  
  public virtual void Start () {
  } 
  
  public virtual void Update () {
  }

  public virtual void FixedUpdate () {
    rigidbody2D.AddForce(new Vector2(0, (transform.position.y*2.2f)) * Time.fixedDeltaTime, ForceMode2D.Impulse);
  }
}
