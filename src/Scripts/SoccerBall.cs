/*
 * Soccer ball that plays impact sounds and handles the pause after a goal. Another component
 * signals a goal by writing a new goalTimer. Update then slows the ball until that time passes,
 * puts it back at the origin at rest, and re-enables the goal triggers.
 */
using UnityEngine;

[System.Serializable]
public class SoccerBall : MonoBehaviour {
	
	private bool hitFlag;
	private float hitFlagTimer;
	
	private Effects effects;
	
	
	// Переменные гола.
	private bool goalFlag;
	private float oldGoalTimer;
	private Vector2 oldVelocityVector;
	public float goalTimer;
	
	
	public virtual void Start () {
		effects = (Effects)GameObject.Find("GameController").GetComponent(typeof(Effects));
		hitFlag = true;
		hitFlagTimer = Time.time;
		oldGoalTimer = goalTimer;
	}
	
	
	public virtual void Update () {
		
		if(Time.time > hitFlagTimer) hitFlag = true;
		
		// Когда кто-нибудь забивает - нужно это узнать.
		if(goalTimer != oldGoalTimer) {
			goalFlag = true;
			oldVelocityVector = rigidbody2D.velocity;
			oldGoalTimer = goalTimer;
		}
		
		// Если был гол.
		if(goalFlag) {
			// Торможение мяча.
			rigidbody2D.velocity = Vector2.Lerp(rigidbody2D.velocity, Vector2.zero, 5.0f * Time.deltaTime);
			
			// Когда время после гола вышло.
			if(Time.time > goalTimer) {
				// Возвращение мяча на поле.
				transform.position = new Vector2(0, 0);
				rigidbody2D.drag = 0;
				rigidbody2D.velocity = Vector2.zero;
				// Разблокировка ворот.
				SoccerGateTrigger.enable = true;
				print("test1");
				goalFlag = false;
			}
		}
	}
	
	
	public virtual void OnCollisionEnter2D (Collision2D coll) {
		if(hitFlag) {
			// Impact sounds play at most once per 0.25 s; the integer Random.Range picks clip 0 or
			// 1.
			Effects.PlaySound(effects.soccerBallImpact[Random.Range(0, 2)], Vector2.zero, 0, Random.Range(0.8f, 1.2f), Globals.loudSound);
			hitFlag = false;
			hitFlagTimer = Time.time + 0.25f;
		}
	}
}
