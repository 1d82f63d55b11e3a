/*
 * Has empty Start and Update, so it adds no force.
 */
using UnityEngine;

[System.Serializable]
public class GravityUnderwater : MonoBehaviour {
  
  public virtual void Start () {
  } 
  
  public virtual void Update () {
  }
}
