/*
 * Holds menu choices on an object that persists across scene loads. Awake zeroes the settings, and
 * Start creates a ten-slot menuTree at position 0.
 */
using UnityEngine;





[System.Serializable]
public class LoadParameters : MonoBehaviour {

	public int gameMode;

	public int difficulty;
	public int level;
	public int botsNum;
	public bool newGame;
	public int[] menuTree;
	public int menuTreePosition;


	public virtual void Awake () {




		DontDestroyOnLoad(this);	//this object survived of load levels


		gameMode = 0;
		
		difficulty = 0;
		level = 0;
		botsNum = 0;
		newGame = false;

	
	}

	public virtual void Start () {

		menuTree = new int[10];
		menuTreePosition = 0;

	}
	
	public virtual void Update () {

	}
}
