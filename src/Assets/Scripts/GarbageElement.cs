/*
 * Moves one garbage piece by its own per-frame force and spin. It damps both once the piece is
 * left of the shared gateway point, and it bounces off a box set around where it spawned. While
 * the shared suckIn flag is set, the right and bottom walls open and the piece is steered into the
 * gateway. It fades beyond 10 units from the gateway and is destroyed beyond 15.
 */
using UnityEngine;

[System.Serializable]
public class GarbageElement : MonoBehaviour {
  
  public Sprite[] sprite;
  public Vector2 force;
  public float torque;
  public float borderLeft;
  public float borderRight;
  public float borderBottom;
  
  [System.NonSerialized]
  public static bool suckIn;
  [System.NonSerialized]
  public static Vector2 gatewayPoint;
  
  float chamberWidth;
  SpriteRenderer sprRenderer;

  public virtual void Start () {
    sprRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
    // sprite must hold at least 16 entries, because the integer Range returns 0 to 15.
    sprRenderer.sprite = (Sprite)sprite[Random.Range(0,16)];
    
    float scaleAmount = Random.Range(0.4f,1.2f);
    transform.localScale = new Vector3(scaleAmount, scaleAmount, 1);
    
    chamberWidth = 2.0f;
    // The box is 2 wide and centred on the spawn x, so a piece spawned at x=3 gets walls at 2 and
    // 4.
    borderLeft = transform.position.x-chamberWidth/2;
    borderRight = transform.position.x+chamberWidth/2;
    borderBottom = transform.position.y-9.2f;
  }

  public virtual void Update () {
    if (!Globals.paused) {
      transform.Translate(new Vector3(force.x,force.y,0),Space.Self);	
      transform.Rotate(new Vector3(0,0,torque)); 
      if (transform.position.x < gatewayPoint.x) {
        force.x = Mathf.Lerp(force.x, 0, Time.deltaTime*1.0f);
        force.y = Mathf.Lerp(force.y, 0, Time.deltaTime*1.4f);
      }
      // Reverses the speed and keeps 30% of it.
      if (transform.position.x < borderLeft) force.x *= -0.3f;
      if (transform.position.x > borderRight && !suckIn) force.x *= -0.3f;
      if (transform.position.y < borderBottom && !suckIn) force.y *= -0.3f;
      torque = Mathf.Lerp(torque, 0, Time.deltaTime*0.3f);
      
      if (suckIn) {
        if (transform.position.x < gatewayPoint.x) {
          Vector2 heading = gatewayPoint - new Vector2(transform.position.x,transform.position.y);
          // Replaces force each frame, going from speed 0.17 near the gateway to 0.02 far off; at
          // distance 2.8, t is about 0.5, which gives 0.095.
          force = Vector2.Lerp(heading.normalized*0.17f, heading.normalized*0.02f, (heading.magnitude-chamberWidth/1.9f)/3.5f);
        }
      }
      
      if (Vector2.Distance(new Vector2(transform.position.x,transform.position.y), gatewayPoint) > 10) {
        // Alpha falls linearly, so a piece 12.5 units away has alpha 0.5.
        float att = Mathf.Lerp(1, 0, (Vector2.Distance(new Vector2(transform.position.x,transform.position.y), gatewayPoint)-10)/5);
        Color rc = sprRenderer.color;
        rc.a = att;
        sprRenderer.color = rc;
        if (Vector2.Distance(new Vector2(transform.position.x,transform.position.y), gatewayPoint) > 15) Destroy(gameObject);
      }
    }
  }
}
