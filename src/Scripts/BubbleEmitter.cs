using UnityEngine;

[System.Serializable]
public class BubbleEmitter : MonoBehaviour {
	
	private float bubbleTimer;
	
	
	public virtual void Start () {
		bubbleTimer = Time.time + Random.Range(1.5f, 4f);
	}
	
	
	// Every few seconds one or two bubbles rise from the head.
	public virtual void Update () {
		if(Time.time > bubbleTimer) {
			for(int i = 0; i < Random.Range(1, 3); i++) Effects.CreateWaterBubble(Globals.effects.waterBubbleSpr, (Vector2)transform.position, Random.Range(0.05f, 0.1f));
			bubbleTimer = Time.time + Random.Range(1.5f, 4f);
		}
	}
}
