using UnityEngine;

[System.Serializable]
public class UFOTeleport : MonoBehaviour {
	
	public bool teleportFlag;
	
	
	// Player1 is lifted up to the UFO (its centre to y = 48.5), where gravity is off, and the story goes on to screen 25.
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if(!teleportFlag && coll.transform.root.name.Equals("Player1")) {
			teleportFlag = true;
			GravityStoryLevel_1.g = 0;
			Transform root = coll.transform.root;
			Vector3 pos = root.position;
			pos.y += 48.5f - ((Stickman)root.GetComponent(typeof(Stickman))).center.position.y;
			root.position = pos;
			// The UFO's screen has no bot to clear: the lift moves the story on.
			Globals.storyController.progress++;
		}
	}
}
