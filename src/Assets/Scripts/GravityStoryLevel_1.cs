/*
 * Applies the shared static g as a vertical impulse scaled by frame time; a g of zero turns it
 * off.
 */
using UnityEngine;

[System.Serializable]
public class GravityStoryLevel_1 : MonoBehaviour {

  [System.NonSerialized]
  public static float g;
  
  public virtual void Start() {
  }
  
  public virtual void Update() {
    if (Mathf.Abs(g)>0) rigidbody2D.AddForce(new Vector2(0, g * Time.deltaTime), ForceMode2D.Impulse);
  }
}
