/*
 * Steers a bot each physics step by pushing its head toward the nearest living player. When a line
 * cast to that player hits something on Globals.aiCastFilter, it heads instead for the nearest
 * waypoint that has a clear line to the player. Awake must find a Stickman on the same object
 * before FixedUpdate runs.
 */
using UnityEngine;

[System.Serializable]
public class AI : MonoBehaviour {
	
	public bool paused;
	
	private Stickman stickman;
	
	
	public virtual void Awake () {
		stickman = (Stickman)GetComponent(typeof(Stickman));
	}
	
	
	public virtual void FixedUpdate () {
		// The bot does nothing while its own flag or the global pause is set, or while its fighter
		// is anything but "Alive".
		if(paused || Globals.paused || !stickman.state.Equals("Alive")) return;
		
		// The nearest living player.
		Stickman target = null;
		foreach(Stickman man in Stickman.collection) {
			// The !target test makes the first living player the candidate; later ones replace it
			// only when strictly closer, so on a tie the earlier one in the collection stays.
			if(man.type.Equals("Player") && man.state.Equals("Alive") && (!target || Vector2.Distance(man.head.transform.position, stickman.head.transform.position) < Vector2.Distance(target.head.transform.position, stickman.head.transform.position))) target = man;
		}
		if(!target) return;
		
		// Way blocked: go by the nearest waypoint that sees the player.
		Vector2 point = target.head.transform.position;
		if(Physics2D.Linecast(stickman.head.transform.position, point, Globals.aiCastFilter)) {
			Waypoint best = null;
			foreach(Waypoint wp in Waypoint.collection) {
				if(!Physics2D.Linecast(wp.transform.position, point, Globals.aiCastFilter) && (!best || Vector2.Distance(wp.transform.position, stickman.head.transform.position) < Vector2.Distance(best.transform.position, stickman.head.transform.position))) best = wp;
			}
			// If no waypoint can see the player, the bot keeps pushing straight at the player.
			if(best) point = best.transform.position;
		}
		ApproachToPoint(point);
	}
	
	
	public virtual void ApproachToPoint (Vector2 point) {
		// The direction is normalized, so the force is always Globals.controlForce whatever the
		// distance. At the point itself the vector is zero and no force is added.
		stickman.head.rigidbody2D.AddForce((point - (Vector2)stickman.head.transform.position).normalized * Globals.controlForce);
	}
	
	
	public virtual void Stop () {
		stickman.head.rigidbody2D.velocity = Vector2.zero;
		stickman.head.rigidbody2D.drag = 10;
	}
}
