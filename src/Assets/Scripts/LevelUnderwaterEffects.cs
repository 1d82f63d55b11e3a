/*
 * On start, adds a BubbleEmitter to each stickman's head and triples their mass. Update spawns a
 * random fish one second in, then again every 5 to 25 seconds. Each fish appears at a random
 * height kept 0.4 inside the level bounds, with x set to -10000.
 */
using UnityEngine;

[System.Serializable]
public class LevelUnderwaterEffects : MonoBehaviour {

	private Effects effects;
	private float fishTimer;

	public virtual void Start () {

		effects = (Effects) GameObject.Find("GameController").GetComponent(typeof(Effects));


		fishTimer = Time.time + 1;


		foreach(Stickman stickman in Stickman.collection) {

			stickman.head.AddComponent(typeof(BubbleEmitter));
		}

		foreach(Stickman stickman in Stickman.collection) {

			stickman.SetMassFactor(stickman.root, 3);
		}
	}

	public virtual void Update () {

		if(Time.time > fishTimer) {

			var monsterID = Random.Range(0, effects.fishSpr.Length);
			var position = Random.Range(Globals.levelDN+0.4f, Globals.levelUP-0.4f);
			Effects.CreateFish(effects.fishSpr[monsterID], new Vector2(-10000, position), monsterID);
			
			fishTimer = Time.time + Random.Range(5f, 25f);
		}
	}
}
