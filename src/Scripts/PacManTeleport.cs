/*
 * Moves any object entering this trigger to the paired teleport `seqTeleport`. It then writes the
 * moved root's name into the partner's `rootName`, so the partner ignores that object's arrival
 * until it leaves.
 */
using UnityEngine;

[System.Serializable]
public class PacManTeleport : MonoBehaviour {
	
	public Transform seqTeleport;
	
	public string rootName;
	
	private bool stayOnTrigger;
	
	
	public virtual void Start () {
	
	}
	
	
	public virtual void Update () {
	
	}
	
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		
		// Skips a root that has just arrived here from the partner pad. Exit clears the name.
		if(!rootName.Equals(coll.transform.root.gameObject.name)) {
		
			PositionPlayer(coll.transform.root, new Vector2(seqTeleport.position.x, seqTeleport.position.y));
			((PacManTeleport)seqTeleport.GetComponent(typeof(PacManTeleport))).rootName = coll.transform.root.gameObject.name;
		}
	}
	
	
	public virtual void OnTriggerExit2D (Collider2D coll) {
		if(coll.transform.root.gameObject.name.Equals(rootName)) rootName = string.Empty;
	}
	
	
	// В это блоке ничего не нужно.
	public virtual void ReverseForces () {}
	
	
	public virtual void PositionPlayer (Transform player, Vector2 pos) {
		
		// Offsets are measured from the first child, so that child lands exactly on `pos`.
		var parentPos = new Vector2(player.GetChild(0).transform.position.x, player.GetChild(0).transform.position.y);
		
		foreach(Transform child in player) {
			
			if(child.rigidbody2D) {
				child.rigidbody2D.position = pos + ((Vector2)child.position - parentPos);
				continue;
			}
			
			child.transform.position = pos + ((Vector2)child.position - parentPos);
		}
	}
}
