/*
 * Swaps itself at Start for the gravity component of the current level: 1 matrix, 2 cube, 3
 * PacMan, 7 underwater, 10 story level 1. Other levels get none.
 */
using UnityEngine;

[System.Serializable]
public class GravityDefault : MonoBehaviour {

  public virtual void Start () {
    // Destroy is deferred to the frame's end, so the lines below still run.
    Destroy(GetComponent<GravityDefault>()); 
    if (Globals.levelNum == 1) gameObject.AddComponent<GravityMatrix>();
    if (Globals.levelNum == 2) gameObject.AddComponent<GravityCube>();   
    if (Globals.levelNum == 3) gameObject.AddComponent<GravityPacMan>();   
    if (Globals.levelNum == 7) gameObject.AddComponent<GravityUnderwater>();
    if (Globals.levelNum == 10) gameObject.AddComponent<GravityStoryLevel_1>();
  }

  public virtual void Update () {
  }
}
