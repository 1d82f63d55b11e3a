/*
 * Runs a repeating 10-second cycle timed from emitTimer, with five stage flags so each step fires
 * once. It emits 50 garbage pieces, switches the gates, sets GarbageElement.suckIn from 6 to 9 s
 * while ramping wind sound and shader, then emits again. Stages 1 and 4 hold the cycle while a
 * gate linecast hits something. Delete fades the emitter out before destroying it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GarbageEmitter : MonoBehaviour {

  public Transform gatewayPoint;
  public GameObject gateInner0;
  public GameObject gateInner1;
  public GameObject gateOuter;
  public LayerMask castMask;
  public AudioSource vacuumWind;
  public AudioSource gateTimer;
  public Renderer windPlane;
  public bool objectInCamera;
  
  float emitTimer;
  bool stage1; bool stage2; bool stage3; bool stage4; bool stage5;
  Stickman player;
  Stickman bot;
  float windOffset;
  float volumeScale = 1.0f;

  public virtual void Start () {
    emitTimer = Time.time;
    // This static is shared by every garbage piece, so all of them steer to the point of the most
    // recently started emitter.
    GarbageElement.gatewayPoint = gatewayPoint.position;
    
    gateInner0.SetActive(false);
    gateInner1.SetActive(false);
    gateOuter.SetActive(true);
    EmitGarbage();
  }
  
  public virtual void Update () {
    bool playerInTunnel = false;
    // Casts a 1-unit vertical line through each gate, and any castMask hit counts as someone in
    // the tunnel.
    if (Physics2D.Linecast(gateInner0.transform.position-new Vector3(0,0.5f,0),gateInner0.transform.position+new Vector3(0,0.5f,0),castMask) || Physics2D.Linecast(gateInner1.transform.position-new Vector3(0,0.5f,0),gateInner1.transform.position+new Vector3(0,0.5f,0),castMask) || Physics2D.Linecast(gateOuter.transform.position-new Vector3(0,0.5f,0),gateOuter.transform.position+new Vector3(0,0.5f,0),castMask)) {
      playerInTunnel = true;
    }
    
    if (Time.time>emitTimer+3 && !stage1) {
      // While the tunnel is blocked, the else branch pins the clock at the 3 s mark, so every
      // later stage waits too.
      if (!playerInTunnel) {
        gateInner0.SetActive(true);
        gateInner1.SetActive(true);
        gateTimer.Stop();
        stage1 = true;
        
        Globals.storyController.CheckPositions();
      }
      else emitTimer = Time.time-3;
    }
    
    if (Time.time>emitTimer+5.95f && !stage2) {
      gateOuter.SetActive(false);
      stage2 = true;
    } 

    if (Time.time>emitTimer+6 && !stage3) {
      GarbageElement.suckIn = true;
      vacuumWind.Play();
      vacuumWind.volume = 0;
      stage3 = true;
    }
    // The ramp factor (t-6)*2 reaches 1 at 6.5 s; at 6.25 s the volume is half its peak and the
    // pitch is 0.6.
    if (Time.time>emitTimer+6 && Time.time<emitTimer+9) {
      vacuumWind.volume = Mathf.Lerp(0.0f, 0.7f, (Time.time-(emitTimer+6))*2) * Globals.loudSound * 0.7f * volumeScale;
      vacuumWind.pitch = Mathf.Lerp(0.2f, 1.0f, (Time.time-(emitTimer+6))*2);
      windPlane.material.SetFloat("_Transparent", Mathf.Lerp(0.0f,0.3f, (Time.time-(emitTimer+6))*2));
      windOffset += Mathf.Lerp(0.0f, 5.0f, (Time.time-(emitTimer+6))*2) * Time.deltaTime;
      // Repeat keeps the texture offset in [0,1).
      windOffset = Mathf.Repeat(windOffset, 1.0f);
      windPlane.material.SetFloat("_Offset", windOffset);
    }
    if (Time.time>emitTimer+9) {
      // The factor *4 silences the wind in 0.25 s and the plane fades in 0.5 s; while stage 4 is
      // held, the factor stays near zero, so the wind stays near full.
      vacuumWind.volume = Mathf.Lerp(0.7f, 0.0f, (Time.time-(emitTimer+9))*4) * Globals.loudSound * 0.7f * volumeScale;
      vacuumWind.pitch = Mathf.Lerp(1.0f, 0.6f, (Time.time-(emitTimer+9))*4);
      windPlane.material.SetFloat("_Transparent", Mathf.Lerp(0.3f,0.0f, (Time.time-(emitTimer+9))*2));
      windOffset += Mathf.Lerp(5.0f, 0.0f, (Time.time-(emitTimer+9))*2) * Time.deltaTime;
      windOffset = Mathf.Repeat(windOffset, 1.0f);
      windPlane.material.SetFloat("_Offset", windOffset);
    }

    if (Time.time>emitTimer+9 && !stage4) {
      // Holds the cycle the same way at the 9 s mark until the tunnel is clear and objectInCamera
      // is false.
      if (!playerInTunnel && !objectInCamera) {
        gateOuter.SetActive(true);
        GarbageElement.suckIn = false;
        stage4 = true;
      }
      else emitTimer = Time.time-9;
    } 
    
    if (Time.time>emitTimer+9.5f && !stage5) {
      gateInner0.SetActive(false);
      gateInner1.SetActive(false);
      gateTimer.Play();
      gateTimer.volume = Globals.loudSound * 0.3f * volumeScale;
      vacuumWind.Stop(); 
      stage5 = true;
    }

    if (Time.time>emitTimer+10) {
      // EmitGarbage also clears suckIn; the stage flags then reset for the next cycle.
      EmitGarbage();
      emitTimer = Time.time;
      stage1 = false;
      stage2 = false;
      stage3 = false;
      stage4 = false;
      stage5 = false;
    }
  }

  /// <summary>
  /// While suckIn is set, bodies left of the gateway are pulled toward it with force 50. Bodies at
  /// or past its x are pushed right, their root loses AI and PlayerControl, and it gains
  /// StickmanGameOver once.
  /// </summary>
  public virtual void OnTriggerStay2D (Collider2D coll) {
    if (GarbageElement.suckIn) {
      if (coll.rigidbody2D) {
        if (coll.transform.position.x < gatewayPoint.position.x) coll.rigidbody2D.AddForce((gatewayPoint.position-coll.transform.position).normalized*50);
        else {
          coll.rigidbody2D.AddForce(new Vector2(1,0).normalized*50);
          if (coll.transform.root.GetComponent<AI>()) Destroy(coll.transform.root.GetComponent<AI>());
          if (coll.transform.root.GetComponent<PlayerControl>()) Destroy(coll.transform.root.GetComponent<PlayerControl>());
          if (coll.transform.root.GetComponent<Stickman>() && !coll.transform.root.GetComponent<StickmanGameOver>()) coll.transform.root.gameObject.AddComponent<StickmanGameOver>();
        }
      }
    }
  }
  
  public virtual void EmitGarbage () {
    GarbageElement.suckIn = false;
    // Pieces are parented to the emitter, so destroying it removes them too; each starts moving
    // down with a random sideways drift and spin.
    for (int i=0; i<50; i++) { 
      GameObject garbage = (GameObject)Instantiate (Globals.data.garbageElement, transform.position, Quaternion.identity);
      garbage.transform.parent = transform;
      garbage.GetComponent<GarbageElement>().force.x = Random.Range(-0.1f,0.1f);
      garbage.GetComponent<GarbageElement>().force.y = Random.Range(-0.03f,-0.18f);
      garbage.GetComponent<GarbageElement>().torque = Random.Range(-5.0f,5.0f);
    }
  }
  
  /// <summary>
  /// Deactivates every gate, then fades volumeScale from 1 to 0 over one second of unscaled real
  /// time. volumeScale scales the volumes set in Update, and the emitter is destroyed at the end.
  /// </summary>
  public virtual IEnumerator Delete () {
    bool flag = true;
    float timer = Time.realtimeSinceStartup;
    gateInner0.SetActive(false);
    gateInner1.SetActive(false);
    gateOuter.SetActive(false);
    while (flag) {
      if (Time.realtimeSinceStartup>timer+1) flag = false; 
      volumeScale = Mathf.Lerp(1.0f,0.0f,Time.realtimeSinceStartup-timer);
      yield return null;
    }
    volumeScale = 0.0f; 
    Destroy(gameObject);
  }
}
