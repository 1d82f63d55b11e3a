/*
 * Turns a stickman head's collisions into pushes, sounds, decals and damage. FixedUpdate records
 * how far the head moved in the last physics step and re-arms colFlag one second after it was
 * cleared. OnCollisionEnter2D uses that displacement as the impact speed. A hard head-to-head hit
 * between live stickmen, unless both are bots, pushes the two heads apart and disarms colFlag on
 * both heads. A hit on an object carrying MaterialType plays that material's sound and, if colFlag
 * is still armed, costs a little life.
 */
using UnityEngine;

//We need it to be serializable (Nt for debugging variables)
[System.Serializable]
//We need it to  be a class child of MonoBehaviour
public class HeadCollider : MonoBehaviour {

	/// <summary>
	/// While false, head fights and object damage are skipped. It is public so the other head in a
	/// head fight can clear it.
	/// </summary>
	public bool colFlag;
	public float timer;
	private bool punchFlagEffect;
	private float punchEffectTimer;
	private Vector2 punchForce;
	/// <summary>
	/// Head displacement over the last physics step, in world units. Every volume, pitch and hit
	/// threshold below is derived from its length.
	/// </summary>
	private Vector2 deltaPos;
	private Vector2 oldPos;
	private Effects effects;
	


	public virtual void Start () {

		effects = (Effects) GameObject.Find("GameController").GetComponent(typeof(Effects));
		
		colFlag=true;
		timer=Time.time;
		
		punchFlagEffect=true;
		punchEffectTimer=Time.time;
	}

	public virtual void FixedUpdate(){
		
		deltaPos = new Vector2(transform.position.x, transform.position.y) - oldPos;
		oldPos = new Vector2(transform.position.x, transform.position.y);
		
		// Re-arms the head once more than one second has passed since the last hit set timer.
		if(Time.time - timer > 1) colFlag= true;
		if(Time.time > punchEffectTimer) punchFlagEffect = true;

	}


	//each frame OnCollisionEnter is triggered when this collider2ds collides against another collider2d, 
	//coll parameter is a reference to this other collider2d
	public virtual void OnCollisionEnter2D(Collision2D coll) {


		// While Globals.collisionsEnabled is false, nothing happens, including material sounds.
		if(Globals.collisionsEnabled) {


			//HEADFIGHT----------------------------------------------------------------------------------

			//if the other collider2d is over the sticker layer and the collFlag is true

			if(coll.gameObject.layer==8 && colFlag){

				//we get the stickman script of the other collider's root to compare types and states
				Stickman stickmanOther = (Stickman) coll.transform.root.GetComponent(typeof(Stickman));
				Stickman stickman = (Stickman) this.transform.root.GetComponent(typeof(Stickman));

				//finally, unless both stickmen are bots...
				if(!(stickmanOther.type.Equals("Bot") && stickman.type.Equals("Bot"))){

					// The "Head" name check is on the other collider, so only head-to-head contact
					// counts, not head against a limb.
					if(stickmanOther.state.Equals("Alive") && stickman.state.Equals("Alive")
					   &&coll.collider.gameObject.name.Equals("Head")){
	
						// The push follows this head's own motion direction, not the contact
						// normal.
						punchForce = deltaPos.normalized*600;
						
						// Scales the step displacement to a 0.0166 s step so the thresholds hold
						// at other physics rates. With fixedDeltaTime 0.02, a displacement of 0.1
						// gives 0.1*0.83, about 0.083.
						var deltaForce = Mathf.Abs(Vector2.Distance(Vector2.zero, deltaPos)) * (0.0166f/Time.fixedDeltaTime);
						// With deltaForce 0.1, volume is 0.5 and pitch is 0.6. Volume reaches its
						// cap of 1 at 0.2, and pitch at 0.3.
						var volume = deltaForce*5f;
						var pitch = 0.4f + deltaForce*2;

						if(volume > 1) volume = 1;
						if(pitch > 1) pitch = 1;
							
						// Faster hits, above 0.2, get the stronger push of 800 instead of 600.
						if(deltaForce > 0.2) punchForce = deltaPos.normalized*800;
						
						//COLLIDERS VARIABLES
						//colFlag removes the repeating behaviour in collisions (two colliders colliding, each one will triggered the collision 
						//behaviour as each one refresh its info independently)
						//the volume avoid soft collisions triggering the hit sound
						
						if(deltaForce > 0.08) {
							// Both heads are disarmed, so the mirrored callback on the other head
							// finds its colFlag false and does not push again. This call's
							// object-damage step below is also skipped.
							colFlag=false;
							timer=Time.time;
							
							HeadCollider targetHead = (HeadCollider) coll.gameObject.GetComponent(typeof(HeadCollider));
							targetHead.colFlag=false;
							targetHead.timer=Time.time;

							//HITTING------------------------------------------------------------------
							coll.gameObject.rigidbody2D.AddForceAtPosition(punchForce*6, coll.contacts[0].point);
							// Equal and opposite forces, six times punchForce, act at the first
							// contact point.
							this.rigidbody2D.AddForceAtPosition(-punchForce*6, coll.contacts[0].point);
								
							//SOUNDS
							Effects.PlaySound(effects.headBell[0] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0,pitch, volume);
							// The sticker gets a random tilt of up to 25 degrees either way.
							Effects.CreateSticker(effects.stickerWaves, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y),1, Random.Range(-25f, 25f));
						}
					}
				}
			}


			//MATERIALS----------------------------------------------------------------------------------

			var playSound = false;

			// Objects without MaterialType produce no sound and cause no damage.
			if(coll.gameObject.GetComponent("MaterialType")){

				MaterialType material = (MaterialType) coll.gameObject.GetComponent("MaterialType");

				//WOOD
				if(material.type == 1) {


					// Wood example at a 0.0166 s step: a displacement of 0.2 gives volume 0.4.
					// That is above 0.25, so dust and a sound play at 0.4 times Globals.loudSound.
					var volume = Vector2.Distance(Vector3.zero, deltaPos)*2;
					volume *= (0.0166f/Time.fixedDeltaTime);

					playSound = true;
					if(volume > 1) volume = 1;
					if(volume > 0.25) {
				
						Effects.CreateDust(effects.woodDustSpr, new Color(110, 99, 92), new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), volume);
						// Random.Range with int arguments returns 0 to 2, so each impact clip
						// array needs at least three entries.
						Effects.PlaySound(effects.woodImpact[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
					}
				} 
				//PLASTIC
				if(material.type == 2) {

					var volume = Vector2.Distance(Vector3.zero, deltaPos)*3;
					volume *= (0.0166f/Time.fixedDeltaTime);

					playSound = true;
					if(volume > 1) volume = 1;
					if(volume > 0.15) Effects.PlaySound(effects.plasticImpact[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
				}
				//METAL 
				if(material.type == 3) {

					var volume = Vector2.Distance(Vector3.zero, deltaPos)*3;
					volume *= (0.0166f/Time.fixedDeltaTime);

					playSound = true;
					if(volume > 1) volume = 1;
					if(volume > 0.05) Effects.PlaySound(effects.metalImpact[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
				}
				//STONE 
				if(material.type == 4) {

					var volume = Vector2.Distance(Vector3.zero, deltaPos)*3;
					volume *= (0.0166f/Time.fixedDeltaTime);

					playSound = true;
					if(volume > 1) volume = 1;
					if(volume > 0.05) Effects.PlaySound(effects.concreteImpact[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
				}
				//WATER 
				if(material.type == 5) {

					var volume = Vector2.Distance(Vector3.zero, deltaPos)*3;
					volume *= (0.0166f/Time.fixedDeltaTime);

					playSound = true;
					if(volume > 1) volume = 1;
					if(volume > 0.05) {
	
						// Water plays the concrete impact and a bubble sound together.
						Effects.PlaySound(effects.concreteImpact[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
						Effects.PlaySound(effects.underwaterBubblesSnd[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
					}
				}
				//GRASS 
				if(material.type == 6) {

					// Grass never sets playSound, so grass hits make noise but never cost life.
					var volume = Vector2.Distance(Vector3.zero, deltaPos)*4;
					volume *= (0.0166f/Time.fixedDeltaTime);

					if(volume > 1) volume = 1;
					if(volume > 0.25) Effects.PlaySound(effects.grassImpact[Random.Range(0,3)] , new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, Random.Range(0.8f, 1.2f), volume*Globals.loudSound);
				}
			}

			//HIT THE OBJECT
			if(playSound && colFlag) {

				colFlag=false;
				timer=Time.time;

				// The factor here is 3 for every material. The 0.3 threshold therefore means a
				// 0.0166 s-step displacement above 0.1.
				var volume = Vector2.Distance(Vector3.zero, deltaPos)*3;
				volume *= (0.0166f/Time.fixedDeltaTime);

				if(volume > 1) volume = 1;
				if(volume > 0.3) {
				
					Stickman stickman = (Stickman) transform.root.GetComponent(typeof(Stickman));
					// Each qualifying hit takes 0.005 life. A second hit is blocked for a second
					// by colFlag.
					stickman.life= stickman.life-(0.005f);
					
					// Vector2.Angle is unsigned, so the sticker angle runs only from 0 to 180
					// degrees. It is measured between the right axis and the line from the contact
					// point to the head.
					Effects.CreateSticker(effects.stickerNokk, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y),1, Vector2.Angle(Vector2.right,new Vector2(transform.position.x, transform.position.y) - new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y)));
				}
			}
		}
	}

}
