using UnityEngine;

// Триггер ворот: когда в него попадает мяч, гол засчитывается
// игроку, атакующему эти ворота (gateNum - номер ворот).
[System.Serializable]
public class SoccerGateTrigger : MonoBehaviour {
	
	[System.NonSerialized]
	public static bool enable;
	
	public int gateNum;
	
	public LevelSoccerEffects soccerEffects;
	
	
	public virtual void Start () {
		enable = true;
	}
	
	
	public virtual void Update () {
	
	}
	
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		
		if(enable) {
			
			var _ball = (SoccerBall)coll.GetComponent(typeof(SoccerBall));
			
			if(_ball) {
		
				if(gateNum == 1) soccerEffects.soccerScoreP2 += 1;
				if(gateNum == 2) soccerEffects.soccerScoreP1 += 1;
				
			}
		}
	}
}
