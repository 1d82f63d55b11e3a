/*
 * Runs the soccer score display and the end of the match. A change in either public score rewrites
 * all four score texts and plays crowd noise. It also blocks goals for two seconds through the
 * ball's goalTimer and SoccerGateTrigger.enable. At three goals, a whistle plays and the ball is
 * destroyed. Two seconds later, the losing side's stickmen explode, and this happens only once.
 */
using UnityEngine;

[System.Serializable]
public class LevelSoccerEffects : MonoBehaviour {

	public TextMesh scoreP1TextMesh;
	public TextMesh scoreP2TextMesh;
	public TextMesh scoreP1TextMesh2;
	public TextMesh scoreP2TextMesh2;
	public SoccerBall soccerBall;
	public int soccerScoreP1;
	public int soccerScoreP2;

	private int oldSoccerScoreP1;
	private int oldSoccerScoreP2;
	private float soccerWinTimer;
	private bool soccerWinFlag;
	private Effects effects;


	public virtual void Start () {

		effects = (Effects) GameObject.Find("GameController").GetComponent(typeof(Effects));

		// Setting the timer two seconds in the past leaves the ball free to score from the start.
		soccerBall.goalTimer = Time.time - 2;
		soccerWinFlag=false;

	}
	
	public virtual void Update () {


		if(oldSoccerScoreP1 != soccerScoreP1 || oldSoccerScoreP2 != soccerScoreP2) {


			scoreP1TextMesh.text = soccerScoreP1.ToString();
			scoreP2TextMesh.text = soccerScoreP2.ToString();
			scoreP1TextMesh2.text = soccerScoreP1.ToString();
			scoreP2TextMesh2.text = soccerScoreP2.ToString();
			
			oldSoccerScoreP1 = soccerScoreP1;
			oldSoccerScoreP2 = soccerScoreP2;

			Effects.PlaySound(effects.goalCrowdSnd, Vector2.zero, 0, Random.Range(0.9f, 1.1f), 1);

			soccerBall.goalTimer = Time.time + 2;
			SoccerGateTrigger.enable = false;
			
			// The first side to score 3 wins. soccerWinTimer delays the explosions by two seconds.
			if(soccerScoreP1 == 3 || soccerScoreP2 == 3) {
				Effects.PlaySound(effects.soccerWhistleSnd, Vector2.zero, 0, Random.Range(0.9f, 1.1f), 1);

				soccerWinTimer = Time.time + 2;
				Destroy(soccerBall.gameObject);
			}
		}

		if(soccerScoreP1 == 3 || soccerScoreP2 == 3) {
			if(soccerWinFlag == false && Time.time > soccerWinTimer) {

				// When Player1 wins, Player2 and every bot explode. Otherwise only Player1
				// explodes.
				if(soccerScoreP1 > soccerScoreP2) {
					
					foreach(Stickman stickman in Stickman.collection) {
				
						if(stickman.name.Equals("Player2") || stickman.type.Equals("Bot"))stickman.Explode();
					}
				} else {
					
					foreach(Stickman stickman in Stickman.collection) {
				
						if(stickman.name.Equals("Player1"))stickman.Explode();
					}
				}
				// This flag stops the explosion loop from running again on later frames.
				soccerWinFlag = true;
			}
		}
	}
}
