using UnityEngine;








/// <summary>
/// Heals one stickman. When its life drops below 0.7, its AI is sent to regenPoint, and within 1.5
/// units a three-second grow, heal and fade sequence runs.
/// </summary>
[System.Serializable]
public class HealthRegenerator : MonoBehaviour {




	public Stickman stickman;
	public Transform regenPoint;
	public bool isActive;
	private bool inProcess;
	private bool aiOnPoint;

	private float processTimer;
	private SpriteRenderer spr;
	private float oldLifeState;
	private AI ai;
	private CircleCollider2D col;



	public virtual void Start () {

		spr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		// Hidden until a heal runs.
		spr.color = new Color(1,1,1, 0);

		ai = (AI) stickman.GetComponent(typeof(AI));

		// The stickman's own colliders must not hit this object's collider.
		DisableCollision(stickman.root);

		col = (CircleCollider2D) GetComponent(typeof(CircleCollider2D));
		// The collider is enabled only while the heal plays.
		col.enabled=false;
	}

	public virtual void Update() {

		if(Globals.paused==false) {
			if(isActive) {

				//START THE REGENERATION IF HEALTH BAR IS EMPTY
				if(stickman.life < 0.7 && inProcess == false) {

					processTimer = Time.time;
					// This life value is restored on arrival, so damage taken on the way to the
					// point is undone.
					oldLifeState = stickman.life;
					
					ai.paused=true;
					
					inProcess = true;
				}
				//IF THE REGENERATION PROCESS IS IN PROCESS AND THE BOT IS NOT ON THE POINT
				if(inProcess && !aiOnPoint) {

					//FORCE THE BOT TO GO TO THE REGEN POINT
					ai.ApproachToPoint(new Vector2(regenPoint.position.x, regenPoint.position.y));

					var distance = Vector2.Distance(new Vector2(stickman.head.transform.position.x, stickman.head.transform.position.y), new Vector2(regenPoint.position.x, regenPoint.position.y));
					if(distance < 1.5) {

						//THE BOT IS ON THE POINT!
						aiOnPoint = true;

						processTimer = Time.time;

						stickman.life = oldLifeState;
						//STOP ITS MOVEMENTS
						ai.Stop();

						//ENABLE THE COLLIDER AND START THE SOUND
						col.enabled = true;
						col.radius = 0;
						this.audio.Play();
						this.audio.volume = 0;
						this.audio.pitch=1;
					}
				}
				//IF THE REGENERATION PROCESS IS IN PROCESS AND THE BOT IS ON THE POINT
				if(inProcess && aiOnPoint) {

					// Timeline after arrival: 0-1 s fade in and grow, 1-2 s life lerps up to 1,
					// 2-3 s fade out, after 3 s finish. On a frame landing exactly on 1 s or 2 s,
					// no branch runs.
					if(Time.time - processTimer < 1) {

						//SHOW THE HEALTH POINT
						var alpha = Mathf.Lerp(0, 0.6f, Time.time - processTimer);
						var oldColor = spr.color;
						oldColor.a = alpha;
						spr.color = oldColor;

						var size = Mathf.Lerp(0, 2.75f, Time.time - processTimer);
						transform.localScale = new Vector3(size, size, 1);
						col.radius =  Mathf.Lerp(0, 0.8f, Time.time - processTimer);

						this.audio.volume = Mathf.Lerp(0, 0.6f, Time.time - processTimer);

					}

					if(Time.time - processTimer > 1 && Time.time - processTimer < 2) {

						stickman.life = Mathf.Lerp(oldLifeState, 1, Time.time - processTimer - 1);

						this.audio.volume = Mathf.Lerp(0.6f, 1, Time.time - processTimer - 1);
						this.audio.pitch = Mathf.Lerp(1, 1.2f, Time.time - processTimer - 1);
					}


					if(Time.time - processTimer > 2 && Time.time - processTimer < 3) {
						
						stickman.life = 1;


						//HIDE THE HEALTH POINT
						var alpha = Mathf.Lerp(0.6f, 0, Time.time - processTimer - 2);
						var oldColor = spr.color;
						oldColor.a = alpha;
						spr.color = oldColor;

						var size = Mathf.Lerp(2.75f, 0, Time.time - processTimer - 2);
						transform.localScale = new Vector3(size, size, 1);

						col.radius =  Mathf.Lerp(0.8f, 0, Time.time - processTimer - 2);

						// Volume is multiplied by 4, so the sound is silent 0.25 s into the last
						// phase.
						this.audio.volume = Mathf.Lerp(1, 0, (Time.time - processTimer - 2)*4);
					}


					if(Time.time - processTimer > 3) {



						inProcess = false;
						aiOnPoint = false;

						ai.paused=false;

						col.enabled=false;
						stickman.head.rigidbody2D.drag=0;

						this.audio.Stop();

					}
					
				}
			}
		}





		//IF THE BOT LIFE IS LOWER A GEENRAL VALUE, RETURN TO THE GENERAL VALUE
		if(stickman.life < 0.5) stickman.life = 0.5f;
	}





	
	/// <summary>
	/// Walks the whole hierarchy recursively, not just direct children.
	/// </summary>
	public virtual  void DisableCollision( Transform root  ) {
		foreach(Transform child  in root ) {

			//CHECK BY COLLIDERS
			if(child.collider2D){

				Physics2D.IgnoreCollision(child.collider2D, collider2D);
			}

			DisableCollision(child);
		}
	}
}
