using UnityEngine;

[System.Serializable]
public class BossBotMaxDrag : MonoBehaviour {
	
	public float maxDrag = 10;
	public bool dragFlag;
	
	
	// Until released, the boss is held at its maximum drag.
	public virtual void Update () {
		if(!dragFlag) SetDrag(maxDrag);
	}
	
	
	public virtual void SetDrag (float drag) {
		SetDrag(transform, drag);
	}
	
	
	private void SetDrag (Transform root, float drag) {
		if(root.rigidbody2D) root.rigidbody2D.drag = drag;
		foreach(Transform child in root) SetDrag(child, drag);
	}
}
