/*
 * Every 5 s, picks a random axis direction and flips it if it repeats the last one, then pushes
 * the body along it with force 15.6 on every physics step. Because timer and gVector are static,
 * all cubes share one direction.
 */
using UnityEngine;

[System.Serializable]
public class GravityCube : MonoBehaviour {
  
  [System.NonSerialized]
  public static float timer;
  
  [System.NonSerialized]
  public static Vector2 gVector;
  [System.NonSerialized]
  public static Vector2 oldGVector;
  
  public virtual void Start () {
    // Backdating by 10 s makes the first FixedUpdate pick a direction at once.
    timer = Time.time-10;
  } 
  
  public virtual void FixedUpdate () {
    if (Time.time-timer>5) {
      int rndGVector = Random.Range(1,5);
      if (rndGVector == 1) gVector = new Vector2(-1,0);
      if (rndGVector == 2) gVector = new Vector2(1,0);
      if (rndGVector == 3) gVector = new Vector2(0,-1);
      if (rndGVector == 4) gVector = new Vector2(0,1);
      // Picking (1,0) twice in a row turns the second pick into (-1,0).
      if (oldGVector == gVector) gVector *= (-1);
      oldGVector = gVector;
      timer = Time.time;
    }
    
    rigidbody2D.AddForce(gVector*15.6f);
  }
}
