/*
 * Turns touch or on-screen button input into a movement vector for one of two players sharing one
 * screen. There are three schemes: a floating virtual joystick, four direction buttons, and a
 * fixed mark steered by touches. Player 1 uses the lower half of the screen and player 2 the upper
 * half, and player 2's widgets are drawn rotated 180 degrees so they face the opposite side. Each
 * Update…Control method both draws with immediate-mode GUI and reads input, so it must be called
 * during an OnGUI pass. It must also run only after Start has sized the joystick and buttons from
 * the screen resolution.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlsUI : MonoBehaviour
{

	private Vector2 mPos;
	private Vector2 mSPos;
	private Vector2 texSize;
	private bool drawFlag;
	private int joyBtnP1;
	private int joyDist;
	public Vector2 btnSize128;
	private float btnScale;
	/// <summary>
	/// Per-player touch slots use index 0 for player 1 and index 1 for player 2. touchID holds the
	/// claimed finger id, or -2 when the slot is free.
	/// </summary>
	private Vector2[] touchStartPos;
	private Vector2[] touchCurrentPos;
	private int[] touchID;
	public ControlsUI()
	{
		touchStartPos = new Vector2[2];
		touchCurrentPos = new Vector2[2];
		touchID = new int[2];
	}

	public virtual void Start()
	{
		drawFlag = false;
		// The joystick base size scales with screen width: it is 256 on a 720-pixel-wide screen
		// and 384 on a 1080-pixel-wide one. UpdateFirstTypeControl limits knob travel to 60% of
		// this size.
		texSize = new Vector2(256f * Screen.width / 720f, 256f * Screen.width / 720f);
		touchStartPos[0] = new Vector2(0, 0);
		touchStartPos[1] = new Vector2(0, Screen.height);
		touchStartPos[0] = new Vector2(0, 0);
		touchStartPos[1] = new Vector2(0, 0);
		touchID[0] = -2;
		touchID[1] = -2;
		btnScale = 1;
		// The button side is 128 on a 1280-pixel-tall screen and scales linearly with screen
		// height.
		btnSize128 = new Vector2(128 * (Screen.height / 1280f) * btnScale, 128 * (Screen.height / 1280f) * btnScale);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
	}

	public virtual Vector2 UpdateFirstTypeControl(int playerNum)
	{
		var drawFlag = false;
		var mP = new Vector2();
		var mStartP = new Vector2();
		var v = new Vector2();
		var texSize80 = new Vector2(256 * (Screen.height / 1280f) * 0.7f, 256 * (Screen.height / 1280f) * 0.7f);
		foreach (var touch in Input.touches)
		{
			// Unity touch positions start at the bottom-left and GUI coordinates at the top-left,
			// so y is flipped before any test or drawing.
			mP = new Vector2(touch.position.x, Screen.height - touch.position.y);
			if (playerNum == 1)
			{
				// A new touch in the lower half is claimed only if player 1 has no active finger.
				// Any further touches are ignored until that finger ends or is cancelled.
				if (mP.y > Screen.height / 2f && touch.phase == TouchPhase.Began && touchID[0] < 0)
				{
					touchStartPos[0] = mP;
					touchID[0] = touch.fingerId;
					touchCurrentPos[0] = mP;
				}
				if (touch.fingerId == touchID[0] && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
				{
					touchCurrentPos[0] = mP;
				}
				if (touch.fingerId == touchID[0] && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
				{
					touchID[0] = -2;
				}
			}
			if (playerNum == 2)
			{
				if (mP.y < Screen.height / 2f && touch.phase == TouchPhase.Began && touchID[1] < 0)
				{
					touchStartPos[1] = mP;
					touchID[1] = touch.fingerId;
					touchCurrentPos[1] = mP;
				}
				if (touch.fingerId == touchID[1] && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
				{
					touchCurrentPos[1] = mP;
				}
				if (touch.fingerId == touchID[1] && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
				{
					touchID[1] = -2;
				}
			}
		}
		mP = touchCurrentPos[playerNum - 1];
		mStartP = touchStartPos[playerNum - 1];
		if (playerNum == 1 && touchID[0] > -1) drawFlag = true;
		if (playerNum == 2 && touchID[1] > -1) drawFlag = true;
		if (drawFlag)
		{
			var maxDist = texSize.x * 0.6f;
			var distToP = Vector2.Distance(mP, mStartP);
			GUI.DrawTexture(new Rect(mStartP.x - texSize80.x / 2, mStartP.y - texSize80.y / 2, texSize80.x, texSize80.y), Globals.data.texJoyBG);
			// The knob is clamped to a circle of radius maxDist around the point where the touch
			// began. For example, on a 720-wide screen maxDist is 153.6, and a finger 76.8 away
			// yields half of Globals.controlForce.
			if (distToP > maxDist) mP = mStartP + (mP - mStartP).normalized * maxDist;
			GUI.DrawTexture(new Rect(mP.x - texSize80.x / 2, mP.y - texSize80.y / 2, texSize80.x, texSize80.y), Globals.data.texJoyBtn);
			if (distToP > maxDist) distToP = maxDist;
			// y is negated back to the world's upward orientation. With no active finger, v stays
			// zero.
			v = (new Vector2(mP.x, -mP.y) - new Vector2(mStartP.x, -mStartP.y)).normalized * (Globals.controlForce * (distToP / maxDist));
		}
		return v;
	}

	public virtual Vector2 UpdateSecondTypeControl(int playerNum)
	{
		var dir = new Vector2();
		var koef = 1;
		var oldMatrix = GUI.matrix;
		var pos = Settings.cT2BtnPosP1;
		var scale = Settings.cT2BtnSizeP1;
		if (playerNum == 2)
		{
			GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
			// koef flips the result for player 2 so that directions stay relative to that player's
			// rotated view.
			koef = -1;
			pos = Settings.cT2BtnPosP2;
			scale = Settings.cT2BtnSizeP2;
		}
		// Buttons are tested in the order left, right, down, up. So right overrides left, and up
		// overrides down, when both of a pair are held.
		if (GameUI.ControllerButton(new Rect(pos[0].x, pos[0].y, btnSize128.x * scale, btnSize128.y * scale), Globals.data.btnLf)) dir.x = -1;
		if (GameUI.ControllerButton(new Rect(pos[1].x, pos[1].y, btnSize128.x * scale, btnSize128.y * scale), Globals.data.btnRt)) dir.x = 1;
		if (GameUI.ControllerButton(new Rect(pos[2].x, pos[2].y, btnSize128.x * scale, btnSize128.y * scale), Globals.data.btnDn)) dir.y = -1;
		if (GameUI.ControllerButton(new Rect(pos[3].x, pos[3].y, btnSize128.x * scale, btnSize128.y * scale), Globals.data.btnUp)) dir.y = 1;
		GUI.matrix = oldMatrix;
		// Normalizing keeps a diagonal at the same strength as a single direction. With no button
		// held, the result is zero.
		return dir.normalized * Globals.controlForce * koef;
	}

	public virtual Vector2 UpdateThirdTypeControl(int playerNum)
	{
		var dir = new Vector2();
		var oldMatrix = GUI.matrix;
		var koef = 1;
		Vector2 pos = Vector2.zero;
		Vector2 size = Vector2.zero;
		if (playerNum == 1)
		{
			pos = Settings.cT3BtnPosP1;
			// size is actually the centre of the mark drawn at pos, and touch offsets are measured
			// from it.
			size = new Vector2(pos.x + btnSize128.x / 2, pos.y + btnSize128.y / 2);
		}
		if (playerNum == 2)
		{
			GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
			pos = Settings.cT3BtnPosP2;
			size = new Vector2(pos.x + btnSize128.x / 2, pos.y + btnSize128.y / 2);
			koef = -1;
		}
		foreach (var touch in Input.touches)
		{
			var touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
			// For player 2 the touch is mapped into the rotated GUI space. This lets the same
			// lower-half test and centre apply to touches on the upper half of the screen.
			if (playerNum == 2) touchPos = GUIUtility.ScreenToGUIPoint(touchPos);
			if (touchPos.y > Screen.height / 2f)
			{
				// The offsets of all qualifying touches are summed. Only the direction of the sum
				// survives the normalizing at the end.
				dir += (touchPos - size);
			}
		}
		GUI.DrawTexture(new Rect(pos.x, pos.y, btnSize128.x, btnSize128.y), Globals.data.texMarkBG);
		GUI.matrix = oldMatrix;
		dir.y = -dir.y;
		return dir.normalized * Globals.controlForce * koef;
	}

	public virtual void Main()
	{
	}
}
