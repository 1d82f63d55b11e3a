using UnityEngine;

[System.Serializable]
public class UFOTeleport : MonoBehaviour {
	
	public bool teleportFlag;
	
	
	// Player1 is lifted up to the UFO (its centre to y = 48.5), where gravity is off, with the level's frame and walls (to y = 50),
	// and the story goes on to screen 25, saved.
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if(!teleportFlag && coll.transform.root.name.Equals("Player1")) {
			teleportFlag = true;
			GravityStoryLevel_1.g = 0;
			Transform root = coll.transform.root;
			Vector3 pos = root.position;
			pos.y += 48.5f - ((Stickman)root.GetComponent(typeof(Stickman))).center.position.y;
			root.position = pos;
			StoryController story = Globals.storyController;
			foreach(Transform level in new Transform[] { story.levelFrame, story.levelColliders }) {
				level.position = new Vector3(level.position.x, 50, level.position.z);
			}
			// The UFO's screen has no bot to clear: the lift moves the story on.
			story.progress++;
			Sys.SaveInt("StoryLevel", story.progress);
		}
	}
}
