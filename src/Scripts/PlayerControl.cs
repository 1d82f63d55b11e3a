/*
 * Turns each player's input into a force on their stickman's head. Update reads the scheme for
 * player 1 or 2 from Settings, and OnGUI asks ControlsUI for that scheme's force. FixedUpdate
 * applies the stored force to the head, and for player 1 adds arrow-key steering. Nothing is
 * applied while paused.
 */
using UnityEngine;

[System.Serializable]
public class PlayerControl : MonoBehaviour {

	public int playerNum;
	private GameObject head;
	
	private ControlsUI controls;
	
	private Vector2 mPos;
	private Vector2 mSPos;
	
	private Vector2 tPos;
	private Vector2 tSPos;
	
	private Vector2 forceVector;
	
	private bool playerField;
	private bool velocityFlag;
		
	private Effects effects;
	
	private int controlType;
	
	
	public virtual void Start () {
		controls = (ControlsUI)GameObject.Find("GameController").GetComponent(typeof(ControlsUI));
		// The head is the child named Head under this object's name.
		head = GameObject.Find(gameObject.name + "/Head");
		forceVector = new Vector2(0, 0);
		effects = (Effects)GameObject.Find("GameController").GetComponent(typeof(Effects));
		playerField = false;
	}
	
	
	public virtual void Update () {
		if(playerNum == 1) controlType = Settings.ctrlTypeP1;
		if(playerNum == 2) controlType = Settings.ctrlTypeP2;
	}
	
	
	public virtual void OnGUI () {
		if(Globals.paused == false) {
			// На каждый тип управления свой датчик:
			switch(controlType) {
				case 0: // Первый тип управления:
					forceVector = controls.UpdateFirstTypeControl(playerNum);
					break;
				case 1: // Второй тип управления:
					forceVector = controls.UpdateSecondTypeControl(playerNum);
					break;
				case 2: // Третий тип управления.
					forceVector = controls.UpdateThirdTypeControl(playerNum);
					break;
			}
		}
	}
	
	
	public virtual void FixedUpdate () {
		if(!Globals.paused) {
			head.rigidbody2D.AddForce(forceVector);
			
			// Управление на клавиатуре.
			if(playerNum == 1) {
				var _input = new Vector2();
				if(Input.GetKey(KeyCode.UpArrow)) _input.y = 1;
				if(Input.GetKey(KeyCode.DownArrow)) _input.y = -1;
				if(Input.GetKey(KeyCode.RightArrow)) _input.x = 1;
				if(Input.GetKey(KeyCode.LeftArrow)) _input.x = -1;
				// Normalizing keeps diagonals as strong as single keys; when opposite keys are
				// held, Down and Left win because they are checked last.
				head.rigidbody2D.AddForce(_input.normalized * Globals.controlForce, ForceMode2D.Force);
			}
		}
	}
}
