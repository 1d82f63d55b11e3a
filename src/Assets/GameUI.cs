/*
 * Draws touch- and mouse-driven controls with Unity's immediate-mode GUI, so each helper belongs
 * in OnGUI and both draws and reads input in the same call. Touch helpers flip touch y from a
 * bottom-left origin into top-left GUI space and map it through GUIUtility.ScreenToGUIPoint, and
 * the "w" variants do the same with the mouse. State that must last between calls sits in the
 * static fields: per-finger button names, and per-player grab offsets, finger ids and working
 * rectangles for the draggable layout editors. Those editors read button positions from Settings
 * on each call, move them with POverlap and QuadOverlap keeping buttons apart, and write them
 * back.
 */
using UnityEngine;

[System.Serializable]

public class GameUI : MonoBehaviour {

	/// <summary>
	/// Offset from the pointer to player 1's type-3 button corner, captured when a drag starts, so
	/// the button keeps its grab point instead of jumping its corner under the finger.
	/// </summary>
	[System.NonSerialized]
	public static Vector2 UICT3P1ColOffset;
	
	/// <summary>
	/// True while player 1's type-3 button is being dragged.
	/// </summary>
	[System.NonSerialized]
	public static bool UICT3P1ColHit;
	
	/// <summary>
	/// Finger id dragging player 1's type-3 button; set to -1 on release and 0 before any drag, as
	/// a static int.
	/// </summary>
	[System.NonSerialized]
	public static int UICT3P1Finger;
	
	/// <summary>
	/// Player 2's grab offset, drag flag and finger id for the type-3 button, used like player 1's.
	/// </summary>
	[System.NonSerialized]
	public static Vector2 UICT3P2ColOffset;
	
	[System.NonSerialized]
	public static bool UICT3P2ColHit;
	
	[System.NonSerialized]
	public static int UICT3P2Finger;

	/// <summary>
	/// Name of the Button each finger armed, indexed by Touch.fingerId, so finger ids must stay
	/// below 10; wButton uses slot 0 for the mouse. An empty string means the finger holds no
	/// button.
	/// </summary>
	[System.NonSerialized]
	public static string[] currentBtnName = new string[10];


	/// <summary>
	/// Working rectangles for player 1's four type-2 buttons, indexed by button number.
	/// DrawButtonControlType2 rebuilds an entry from Settings.cT2BtnPosP1 on every call, so
	/// Settings holds the lasting position.
	/// </summary>
	[System.NonSerialized]
	public static Rect[] UIP1Colliders = new Rect[4];
	
	/// <summary>
	/// Grab offset per button: rect corner minus the pointer at the start of a drag.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] UIP1ColOffset = new Vector2[4];
	
	[System.NonSerialized]
	public static bool[] UIP1ColHit = new bool[4];
	
	/// <summary>
	/// Finger id dragging each button; -10 after release, a value no finger id matches.
	/// </summary>
	[System.NonSerialized]
	public static int[] UIP1ColFinger = new int[4];
	
	/// <summary>
	/// When set, the next draw of that button runs one clamp and push-apart pass with zero
	/// movement, then clears the flag.
	/// </summary>
	[System.NonSerialized]
	public static bool[] UIP1ChangeSize = new bool[4];
	
	/// <summary>
	/// Player 2 counterparts of the four arrays below, used the same way.
	/// </summary>
	[System.NonSerialized]
	public static Rect[] UIP2Colliders = new Rect[4];
	
	[System.NonSerialized]
	public static Vector2[] UIP2ColOffset = new Vector2[4];
	
	[System.NonSerialized]
	public static bool[] UIP2ColHit = new bool[4];
	
	[System.NonSerialized]
	public static int[] UIP2ColFinger = new int[4];
	
	[System.NonSerialized]
	public static bool[] UIP2ChangeSize = new bool[4];

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Returns true if any touch began this frame or the current GUI event is a mouse press.
	/// Event.current is only set while GUI events are processed, so call this from OnGUI code.
	/// </summary>
	public static bool TapScreen()
	{
		bool tapped = false;
		foreach (Touch t in Input.touches)
		{
			if ( t.phase == TouchPhase.Began )	tapped = true;
		}
		
		if ( !tapped && Event.current.type == EventType.MouseDown ) tapped = true;

		return tapped;
	}

	/// <summary>
	/// Draws tex at height size with width kept in aspect, centred on pos and tinted by col.
	/// Example: a 200x100 texture with size 50 scales by 100/50 = 2, giving a 100x50 rect offset by
	/// (50, 25) from pos. GUI.color is restored afterwards.
	/// </summary>
	public static void DrawTextImage(Vector2 pos, float size, Texture tex, Color col)
	{
		Color savedColor = GUI.color;
		Vector2 offset = new Vector2( tex.width / ( tex.height / size ) / 2, size / 2 );
		GUI.color = col;
		GUI.DrawTexture(new Rect( pos.x - offset.x, pos.y - offset.y, tex.width / ( tex.height / size), size), tex);
		GUI.color = savedColor;
	}

	/// <summary>
	/// Hold-style button: returns true while any touch in Moved or Stationary phase lies in rect.
	/// Began is not counted, so it turns true from the frame after the finger lands. Drawn at
	/// Globals.alphaButtons opacity, fully opaque while held.
	/// </summary>
	public static bool ControllerButton( Rect rect , Texture texBtn )
	{
		Color savedColor = GUI.color;
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, Globals.alphaButtons );
		bool result = false;
		foreach (Touch t in Input.touches)
		{
			// Flipping y and mapping through ScreenToGUIPoint puts the touch in the same space as
			// rect under the active GUI matrix and groups.
			Vector2 touchPosition = new Vector2( t.position.x , Screen.height - t.position.y );
			touchPosition = GUIUtility.ScreenToGUIPoint( touchPosition );

			if (  t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary ) 
			{
				if( rect.Contains( touchPosition ) ) 
				{ 
					GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 );
					result = true;
				} 
			}
		}
		
		GUI.DrawTexture(rect, texBtn);
		
		GUI.color = savedColor;
		
		return result;
	}

	/// <summary>
	/// Draws the colour swatch grid centred on pos and stores the clicked swatch's index in
	/// Settings.colorP1 or colorP2, chosen by PlayerNum.
	/// </summary>
	public static void ColorPalette(Vector2 pos, Texture btn, Texture btnBG, Texture btnFG, int PlayerNum)
	{
		float sizeMod = 1;
		// Swatches are 96x72 on a 1280-pixel-high screen and scale with screen height; at 720 high
		// they are 54x40.5.
		Vector2 size = new Vector2( 96 * (Screen.height/1280f) * sizeMod , 72 * (Screen.height/1280f) * sizeMod );
		int c = 0 ;
		Color savedColor = GUI.color;
		// Rows come from Length/4 and columns from Length/3; a 12-colour list gives 3 rows of 4,
		// and c counts 1 to 12 row by row, so c - 1 is the colour index.
		for ( int i = 0; i < ( Globals.colorList.Length / ( 4 ) ); i++ )
		{
			for ( int j = 0; j < ( Globals.colorList.Length / ( 3 ) ); j++ )
			{
				c ++;
				// The selected swatch gets btnBG drawn in white first so it shows behind the
				// tinted swatch. Subtracting 2 widths and 1.5 heights centres a 4-by-3 grid on
				// pos.
				if ( PlayerNum == 1 && Settings.colorP1 == c - 1 ) { GUI.color = Color.white; GUI.DrawTexture(new Rect( pos.x + j * size.x - size.x * 2, pos.y + i * size.y - size.y * 1.5f, size.x, size.y), btnBG); }
				if ( PlayerNum == 2 && Settings.colorP2 == c - 1 ) { GUI.color = Color.white; GUI.DrawTexture(new Rect( pos.x + j * size.x - size.x * 2, pos.y + i * size.y - size.y * 1.5f, size.x, size.y), btnBG); }
				
				// Swatches use 80% of the palette colour's brightness; ButtonColorSample draws btn
				// in this tint and btnFG untinted on top.
				Color colorBTN = new Color( Globals.colorList[ c - 1 ].r * 0.8f, Globals.colorList[ c - 1 ].g * 0.8f, Globals.colorList[ c - 1 ].b * 0.8f );  
				GUI.color = colorBTN;
				if ( ButtonColorSample(new Rect( pos.x + j * size.x - size.x * 2, pos.y + i * size.y - size.y * 1.5f, size.x, size.y), btn, btnFG) ) { if ( PlayerNum == 1 ) Settings.colorP1 = c - 1; if ( PlayerNum == 2 ) Settings.colorP2 = c - 1; }
			}
		}
		GUI.color = savedColor;
	}

	/// <summary>
	/// Mouse-only press test: true only when the left button went down this frame, the current GUI
	/// event is that MouseDown and the pointer is in rect. The event check keeps it from firing
	/// again in the Layout and Repaint passes of the same frame.
	/// </summary>
	public static bool ButtonColorSample(Rect rect, Texture btn, Texture btnFG)
	{
		bool pressed = false;
		
		Vector2 mousePosition = Input.mousePosition;
		mousePosition.y = Screen.height - mousePosition.y;
		mousePosition = GUIUtility.ScreenToGUIPoint( mousePosition);
		if ( Input.GetMouseButtonDown(0) && Event.current.type == EventType.MouseDown )
		{
			if( rect.Contains( mousePosition ) )
			{
				pressed = true;
			}
		}
		GUI.DrawTexture(rect, btn);
		Color savedColor = GUI.color;
		GUI.color = Color.white;
		GUI.DrawTexture(rect, btnFG );
		GUI.color = savedColor;
		return pressed;
	}
	
	/// <summary>
	/// Touch button that fires on release. A finger arms the button called name when its touch
	/// begins inside rect; the result is true only when that finger ends inside rect. Buttons drawn
	/// together need distinct names, since arming is matched by name.
	/// </summary>
	public static bool Button(Rect rect, string name, Texture btnTex)
	{
		Color savedColor = GUI.color;
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, Globals.alphaButtons );
		bool result = false;
		foreach (Touch t in Input.touches)
		{
			Vector2 touchPosition = new Vector2( t.position.x , Screen.height - t.position.y );
			touchPosition = GUIUtility.ScreenToGUIPoint( touchPosition );
			if (  t.phase == TouchPhase.Began  && rect.Contains( touchPosition ) ) 
			{
				// The name check keeps the press sound from replaying when OnGUI runs several
				// passes in the frame the touch began.
				if ( currentBtnName[ t.fingerId ] != name )
				{ 
					currentBtnName[ t.fingerId ] = name; 
					Effects.PlaySound( Globals.effects.buttonMenuSnd[0], Vector2.zero, 0, Random.Range( 0.9f, 1.1f), 1);
				}
			}
			
			if (  t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary ) 
			{
				if( rect.Contains( touchPosition ) && name.Equals( currentBtnName[t.fingerId]  ) ) { GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 ); }
			}
			
			// Requiring a MouseUp event limits the release to one GUI pass, so result and sound
			// happen once. Ending outside rect still disarms the finger and plays the release
			// sound, but returns false.
			if ( t.phase == TouchPhase.Ended && Event.current.type == EventType.MouseUp && name.Equals( currentBtnName[ t.fingerId ] ))
			{
				if( rect.Contains( touchPosition ) )
				{ 
					result = true;
					currentBtnName[t.fingerId] = string.Empty;
					Effects.PlaySound( Globals.effects.buttonMenuSnd[1], Vector2.zero, 0, Random.Range( 0.9f, 1.1f), 1);
				}
				else
				{
					currentBtnName[t.fingerId] = string.Empty;
					Effects.PlaySound( Globals.effects.buttonMenuSnd[1], Vector2.zero, 0, Random.Range( 0.9f, 1.1f), 1);
				}

			}
		}
		GUI.DrawTexture(rect, btnTex);
		
		GUI.color = savedColor;
		
		return result;
	}
	
	/// <summary>
	/// Mouse version of Button using currentBtnName slot 0: pressing inside arms it, holding inside
	/// shows it opaque, releasing inside returns true. Releasing outside only disarms, without a
	/// sound.
	/// </summary>
	public static bool wButton(Rect rect, string name, Texture btnTex)
	{
		Color savedColor = GUI.color;
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, Globals.alphaButtons );
		bool result = false;
		
		Vector2 mousePosition = Input.mousePosition;
		mousePosition.y = Screen.height - mousePosition.y;
		mousePosition = GUIUtility.ScreenToGUIPoint( mousePosition );
		
		if ( Input.GetMouseButtonDown(0)  && rect.Contains( mousePosition ) ) 
		{
			if ( currentBtnName[ 0 ] != name )
			{ 
				currentBtnName[ 0 ] = name; 
				Effects.PlaySound( Globals.effects.buttonMenuSnd[0], Vector2.zero, 0, Random.Range( 0.9f, 1.1f), 1);
			}
		}
		
		if ( Input.GetMouseButton(0) )
		{
			if( rect.Contains( mousePosition ) && name.Equals( currentBtnName[ 0 ] ) ) { GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 ); }
		}
		
		if ( Input.GetMouseButtonUp(0) && Event.current.type == EventType.MouseUp && name.Equals( currentBtnName[ 0 ] ))
		{
			if( rect.Contains( mousePosition ) )
			{ 
				result = true;
				Effects.PlaySound( Globals.effects.buttonMenuSnd[1], Vector2.zero, 0, Random.Range( 0.9f, 1.1f), 1);
				currentBtnName[0] = string.Empty;
			}
			else
			{
				currentBtnName[0] = string.Empty;
			}
		}
		GUI.DrawTexture(rect, btnTex);
		
		GUI.color = savedColor;
		
		return result;
	}


	/// <summary>
	/// Mouse hold button: while the left button is held in rect it draws style.active's background
	/// and returns true, otherwise style.normal's. GUI.color is not changed.
	/// </summary>
	public static bool wControllerButton( Rect rect, GUIStyle style )
	{ 
		Texture texBtn = style.normal.background;
		bool result = false;

		Vector2 mousePosition = Input.mousePosition;
		mousePosition.y = Screen.height - mousePosition.y;
		mousePosition = GUIUtility.ScreenToGUIPoint( mousePosition );
		if( Input.GetMouseButton(0) && rect.Contains( mousePosition ) ) 
		{ 
			texBtn = style.active.background;
			result = true;
		}
		
		GUI.DrawTexture(rect, texBtn);

		return result;
	}

	/// <summary>
	/// Draws button num (0-3) of a player's four-button layout and lets a finger drag it. The rect
	/// is rebuilt from Settings, eased toward the finger, clamped to the lower control area, pushed
	/// out of the player's other buttons and saved back to Settings.
	/// </summary>
	public static void DrawButtonControlType2( Texture texBtn, int num, Vector2 btnPos, int playerNum)
	{
		ControlsUI controlsOptions = (ControlsUI) GameObject.Find("GameController").GetComponent(typeof(ControlsUI));
		Color savedColor = GUI.color;
		
		// Only the call for button 0 draws the faint layout area, so it appears once per set and
		// under the buttons drawn after it.
		if ( num == 0 ) 
		{ 
			GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 0.10f );
			Rect background = new Rect(0, Screen.height / 2f, Screen.width, controlsOptions.btnSize128.y * 2);
			if ( Globals.gameMode == 1 )
			{
				background = new Rect(0, Screen.height / 3f, Screen.width, Screen.height / 2f + controlsOptions.btnSize128.y * 2 - Screen.height / 3f );
			}
			GUI.DrawTexture( background, Globals.data.texLayout ); 
		}
		
		// Pulses alpha between 0.4 and 0.6: sin in -1..1 becomes 0..1 for the lerp, with a period
		// of 2π/5, about 1.26 seconds.
		float playerColor = Mathf.Lerp (0.4f, 0.6f, (Mathf.Sin (Time.realtimeSinceStartup * 5) + 1)/2.0f);  
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, playerColor );
		
		Rect[] buttons;
		Vector2 buttonPos;
		Vector2[] buttonsOffset;
		bool[] buttonsColHit;
		int[] buttonsColFinger;
		float btnWidth;
		float btnHeight;
		bool[] buttonsChange;
		// These locals alias the player's static arrays, so writes through buttons, buttonsOffset
		// and the others change the shared state.
		if ( playerNum == 1 ) { buttons = UIP1Colliders; buttonPos = Settings.cT2BtnPosP1[num]; buttonsOffset = UIP1ColOffset; buttonsColHit = UIP1ColHit; buttonsColFinger = UIP1ColFinger; btnWidth = controlsOptions.btnSize128.x * Settings.cT2BtnSizeP1; btnHeight = controlsOptions.btnSize128.y * Settings.cT2BtnSizeP1; buttonsChange = UIP1ChangeSize; }
		else { buttons = UIP2Colliders; buttonPos = Settings.cT2BtnPosP2[num]; buttonsOffset = UIP2ColOffset; buttonsColHit = UIP2ColHit; buttonsColFinger = UIP2ColFinger; btnWidth = controlsOptions.btnSize128.x * Settings.cT2BtnSizeP2; btnHeight = controlsOptions.btnSize128.y * Settings.cT2BtnSizeP2; buttonsChange = UIP2ChangeSize; }
		
		
		
		buttons[num] = new Rect( buttonPos.x, buttonPos.y, btnWidth, btnHeight );
		
		foreach (Touch t in Input.touches)
		{
			Vector2 touchPosition = new Vector2( t.position.x , Screen.height - t.position.y );
			// Only player 2's touch point is mapped through the GUI matrix; player 1's stays in
			// flipped screen coordinates.
			if ( playerNum == 2 ) touchPosition = GUIUtility.ScreenToGUIPoint( touchPosition );
			if ( t.phase == TouchPhase.Began && POverlap( touchPosition, buttons[num] ) ) 
			{
				buttonsOffset[num].x = buttons[num].x - touchPosition.x;
				buttonsOffset[num].y = buttons[num].y - touchPosition.y;
				buttonsColHit[num] = true;
				
				if ( playerNum == 1 ) UIP1ColFinger[num] = t.fingerId;
				if ( playerNum == 2 ) UIP2ColFinger[num] = t.fingerId;
				buttonsColFinger[num] = t.fingerId;
			}

			// Release clears the hit and sets the finger to -10, ending the drag.
			if ( t.phase == TouchPhase.Ended && buttonsColFinger[num] == t.fingerId )
			{
				if ( playerNum == 1 ) { UIP1ColHit[num] = false; UIP1ColFinger[num] = -10; }
				if ( playerNum == 2 ) { UIP2ColHit[num] = false; UIP2ColFinger[num] = -10; }
			}
			
			// Runs for each touch of the dragging finger, or for any touch while the change flag
			// is set; the flag is cleared on its first pass.
			if ( ( buttonsColFinger[num] == t.fingerId && buttonsColHit[num] ) || buttonsChange[num] ) 
			{
				GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 );
				Vector2 instantPos = new Vector2( buttons[num].x, buttons[num].y );
				Vector2 nextPos = touchPosition + buttonsOffset[num] - instantPos;
				
				// Moves at most a third of a button width per pass and, nearer than that, a
				// quarter of the remaining distance. Example: width 120 caps a step at 40; a
				// target 100 away moves 40, one 20 away moves 5.
				float speed = btnWidth / 3;
				if ( Vector2.Distance( Vector2.zero , nextPos ) >= speed ) {  } else   speed = Vector2.Distance( Vector2.zero , nextPos ) / 4;
				nextPos = nextPos.normalized;
				
				if ( buttonsChange[num] ) { nextPos = Vector2.zero; buttonsChange[num] = false; }
				
				buttons[num].x = buttons[num].x + nextPos.x * speed ;
				buttons[num].y = buttons[num].y + nextPos.y * speed ;
				
				if ( buttons[num].xMin < 0 )  buttons[num].x = 0;
				if ( buttons[num].xMax > Screen.width )  buttons[num].x = Screen.width - btnWidth;
				// The upper limit is half the screen plus two base button heights: on a 1280-high
				// screen with 128-high base buttons, y stays at 896 or more.
				if ( buttons[num].yMin < Screen.height / 2f + controlsOptions.btnSize128.y * 2 )  buttons[num].y = Screen.height / 2f + controlsOptions.btnSize128.y * 2;
				if ( buttons[num].yMax > Screen.height )  buttons[num].y = Screen.height - btnHeight;
				
				// The outer loop repeats the inner pass once per array entry, so pushes can apply
				// up to four times. Other buttons are skipped by value, so a rect identical to
				// this one is skipped too.
				foreach ( Rect check in buttons ) foreach ( Rect subCheck in buttons ) if ( subCheck != buttons[num] )
				{
					// QuadOverlap tests only corners, which suffices here because a player's
					// buttons share one size: two overlapping equal-sized rects always have a
					// corner of one inside the other.
					if ( QuadOverlap( buttons[num], subCheck ) )
					{
						Vector2 dif = default(Vector2);
						dif = new Vector2( subCheck.x, subCheck.y ) - new Vector2( buttons[num].x, buttons[num].y );
						
						// The push axis comes from the position before this move: if the other
						// button lay more sideways, push back in x by the overlap, else in y.
						// Example: width 120, other at x 200, this at 150 gives overlap 70 and new
						// x 80, abutting it.
						Vector2 dif2  = new Vector2( subCheck.x, subCheck.y ) - instantPos;
						if ( Mathf.Abs( dif2.x ) > Mathf.Abs( dif2.y ) ) dif = new Vector2( buttons[num].x - ( btnWidth - Mathf.Abs( dif.x ) ) * Mathf.Sign( dif.x ), buttons[num].y );  
						else dif = new Vector2( buttons[num].x, buttons[num].y - ( btnHeight - Mathf.Abs( dif.y ) ) * Mathf.Sign( dif.y ) );
						
						buttons[num].x = dif.x;
						buttons[num].y = dif.y;
						
						// If the raw pointer target is clear of every button and inside the area,
						// snap straight to it, so a button can jump past another instead of
						// staying pushed back.
						if ( !AllQuadsOverlap( new Rect( touchPosition.x + buttonsOffset[num].x , touchPosition.y + buttonsOffset[num].y, btnWidth, btnHeight), buttons) 
						    && touchPosition.x + buttonsOffset[num].x > 0
						    && touchPosition.x + buttonsOffset[num].x + btnWidth < Screen.width
						    && touchPosition.y + buttonsOffset[num].y > Screen.height / 2f + btnHeight * 2
						    && touchPosition.y + buttonsOffset[num].y + btnHeight < Screen.height
						    && !buttonsChange[num] )
						{	
							buttons[num].x = touchPosition.x + buttonsOffset[num].x;
							buttons[num].y = touchPosition.y + buttonsOffset[num].y;
						}
					}
					// Saved on every inner pass, so Settings always holds the latest pushed
					// position.
					if ( playerNum == 1 ) { Settings.cT2BtnPosP1[num].x = buttons[num].x; Settings.cT2BtnPosP1[num].y = buttons[num].y;  }
					else { Settings.cT2BtnPosP2[num].x = buttons[num].x; Settings.cT2BtnPosP2[num].y = buttons[num].y; }
				}
				
				// Clamped again because a push may have moved the button out of the area.
				if ( buttons[num].xMin < 0 )  buttons[num].x = 0;
				if ( buttons[num].xMax > Screen.width )  buttons[num].x = Screen.width - btnWidth;
				if ( buttons[num].yMin < Screen.height / 2f + controlsOptions.btnSize128.y * 2 )  buttons[num].y = Screen.height / 2f + controlsOptions.btnSize128.y * 2;
				if ( buttons[num].yMax > Screen.height )  buttons[num].y = Screen.height - btnHeight;
			}
		}
		
		GUI.DrawTexture(buttons[num], texBtn );
		
		GUI.color = savedColor;
	}
			
	
	/// <summary>
	/// Mouse version of DrawButtonControlType2: a press on the button starts the drag, any
	/// left-button release ends it, and the same easing, pushing and saving apply. The layout area
	/// always starts at half the screen height, with no game-mode case.
	/// </summary>
	public static void wDrawButtonControlType2( Texture texBtn, int num, Vector2 btnPos, int playerNum)
	{
		ControlsUI controlsOptions = (ControlsUI) GameObject.Find("GameController").GetComponent(typeof(ControlsUI));
		Vector2 mousePosition = new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		Color savedColor = GUI.color;
		if ( num == 0 ) { GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 0.10f ); GUI.DrawTexture(new Rect(0, Screen.height / 2f, Screen.width, controlsOptions.btnSize128.y * 2), Globals.data.texLayout); }
		
		float playerColor = Mathf.Lerp (0.4f, 0.6f, (Mathf.Sin (Time.realtimeSinceStartup * 5) + 1)/2.0f);  
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, playerColor );
		
		Rect[] buttons;
		Vector2 buttonPos;
		Vector2[] buttonsOffset;
		bool[] buttonsColHit;
		int[] buttonsColFinger;
		float btnWidth;
		float btnHeight;
		bool[] buttonsChange;
		if ( playerNum == 1 ) { buttons = UIP1Colliders; buttonPos = Settings.cT2BtnPosP1[num]; buttonsOffset = UIP1ColOffset; buttonsColHit = UIP1ColHit; buttonsColFinger = UIP1ColFinger; btnWidth = controlsOptions.btnSize128.x * Settings.cT2BtnSizeP1; btnHeight = controlsOptions.btnSize128.y * Settings.cT2BtnSizeP1; buttonsChange = UIP1ChangeSize; }
		else { mousePosition = GUIUtility.ScreenToGUIPoint( mousePosition );buttons = UIP2Colliders; buttonPos = Settings.cT2BtnPosP2[num]; buttonsOffset = UIP2ColOffset; buttonsColHit = UIP2ColHit; buttonsColFinger = UIP2ColFinger; btnWidth = controlsOptions.btnSize128.x * Settings.cT2BtnSizeP2; btnHeight = controlsOptions.btnSize128.y * Settings.cT2BtnSizeP2; buttonsChange = UIP2ChangeSize; }
		
		
		
		buttons[num] = new Rect( buttonPos.x, buttonPos.y, btnWidth, btnHeight );
		
		if ( Input.GetMouseButtonDown(0) )
		{
			if ( POverlap( mousePosition, buttons[num] ) ) 
			{
				buttonsOffset[num].x = buttons[num].x - mousePosition.x;
				buttonsOffset[num].y = buttons[num].y - mousePosition.y;
				buttonsColHit[num] = true;
			}
		}
		
		if ( Input.GetMouseButtonUp(0)) { buttonsColHit[num] = false; }
		
		bool checkCol = false;
		if ( buttonsColHit[num] || buttonsChange[num] ) 
		{
			GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 );
			Vector2 instantPos = new Vector2( buttons[num].x, buttons[num].y );
			Vector2 nextPos = mousePosition + buttonsOffset[num] - instantPos;
			
			float speed = btnWidth / 3;
			if ( Vector2.Distance( Vector2.zero , nextPos ) >= speed ) {  } else   speed = Vector2.Distance( Vector2.zero , nextPos ) / 4;
			nextPos = nextPos.normalized;
			
			if ( buttonsChange[num] ) { nextPos = Vector2.zero; buttonsChange[num] = false; }
			
			buttons[num].x = buttons[num].x + nextPos.x * speed ;
			buttons[num].y = buttons[num].y + nextPos.y * speed ;
			
			// Here the clamp sits inside the outer loop, so it runs after each inner pass.
			foreach ( Rect check in buttons )
			{
				foreach ( Rect subCheck in buttons ) if ( subCheck != buttons[num] )
				{
					if ( QuadOverlap( buttons[num], subCheck ) )
					{
						Vector2 dif = default(Vector2);
						dif = new Vector2( subCheck.x, subCheck.y ) - new Vector2( buttons[num].x, buttons[num].y );
						
						Vector2 dif2  = new Vector2( subCheck.x, subCheck.y ) - instantPos;
						if ( Mathf.Abs( dif2.x ) > Mathf.Abs( dif2.y ) ) dif = new Vector2( buttons[num].x - ( btnWidth - Mathf.Abs( dif.x ) ) * Mathf.Sign( dif.x ), buttons[num].y );  
						else dif = new Vector2( buttons[num].x, buttons[num].y - ( btnHeight - Mathf.Abs( dif.y ) ) * Mathf.Sign( dif.y ) );
						
						buttons[num].x = dif.x;
						buttons[num].y = dif.y;
						
						if ( !AllQuadsOverlap( new Rect( mousePosition.x + buttonsOffset[num].x , mousePosition.y + buttonsOffset[num].y, btnWidth, btnHeight), buttons) 
						    && mousePosition.x + buttonsOffset[num].x > 0
						    && mousePosition.x + buttonsOffset[num].x + btnWidth < Screen.width
						    && mousePosition.y + buttonsOffset[num].y > Screen.height / 2f + btnHeight * 2
						    && mousePosition.y + buttonsOffset[num].y + btnHeight < Screen.height
						    && !buttonsChange[num] )
						{	
							buttons[num].x = mousePosition.x + buttonsOffset[num].x;
							buttons[num].y = mousePosition.y + buttonsOffset[num].y;
						}
					}
					if ( playerNum == 1 ) { Settings.cT2BtnPosP1[num].x = buttons[num].x; Settings.cT2BtnPosP1[num].y = buttons[num].y;  }
					else { Settings.cT2BtnPosP2[num].x = buttons[num].x; Settings.cT2BtnPosP2[num].y = buttons[num].y; }
				}
				
				if ( buttons[num].xMin < 0 )  buttons[num].x = 0;
				if ( buttons[num].xMax > Screen.width )  buttons[num].x = Screen.width - btnWidth;
				if ( buttons[num].yMin < Screen.height / 2f + controlsOptions.btnSize128.y * 2 )  buttons[num].y = Screen.height / 2f + controlsOptions.btnSize128.y * 2;
				if ( buttons[num].yMax > Screen.height )  buttons[num].y = Screen.height - btnHeight;
			}
		}
		
		GUI.DrawTexture(buttons[num], texBtn );
		
		GUI.color = savedColor;
	}
	
	
	
	/// <summary>
	/// Draws a player's single type-3 button inside a frame of faint layout strips and lets a
	/// finger drag it. The button follows the finger directly, without easing, is kept one button
	/// width from each side and two heights from the bottom, and is saved in Settings.cT3BtnPosP1
	/// or cT3BtnPosP2.
	/// </summary>
	public static void DrawButtonControlType3( Texture texBtn, int playerNum)
	{
		ControlsUI controlsOptions = (ControlsUI) GameObject.Find("GameController").GetComponent(typeof(ControlsUI));
		float btnWidth = controlsOptions.btnSize128.x;
		float btnHeight = controlsOptions.btnSize128.y;
		
		
		Color savedColor = GUI.color;
		
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 0.10f );
		// The four strips are the left and right columns, a band above the area and a row along
		// the bottom; game mode 1 starts them at a third of the screen height, mode 2 at half.
		if ( Globals.gameMode == 1 )
		{
			GUI.DrawTexture(new Rect(0, Screen.height / 3f, btnWidth, Screen.height - Screen.height / 3f ), Globals.data.texLayout);
			GUI.DrawTexture(new Rect(Screen.width - btnWidth, Screen.height / 3f, btnWidth, Screen.height - Screen.height / 3f), Globals.data.texLayout);
			GUI.DrawTexture(new Rect(btnWidth, Screen.height / 3f, Screen.width - btnWidth * 2, Screen.height / 2f + btnHeight * 2 - Screen.height / 3f), Globals.data.texLayout);
			GUI.DrawTexture(new Rect(btnWidth, Screen.height - btnHeight, Screen.width - btnWidth * 2, btnHeight), Globals.data.texLayout);
		}
		if ( Globals.gameMode == 2 )
		{
			GUI.DrawTexture(new Rect(0, Screen.height / 2f, btnWidth, Screen.height / 2f ), Globals.data.texLayout);
			GUI.DrawTexture(new Rect(Screen.width - btnWidth, Screen.height / 2f, btnWidth, Screen.height / 2f), Globals.data.texLayout);
			GUI.DrawTexture(new Rect(btnWidth, Screen.height / 2f, Screen.width - btnWidth * 2, btnHeight * 2), Globals.data.texLayout);
			GUI.DrawTexture(new Rect(btnWidth, Screen.height - btnHeight, Screen.width - btnWidth * 2, btnHeight), Globals.data.texLayout);
		}
		
		float playerColor = Mathf.Lerp (0.4f, 0.6f, (Mathf.Sin (Time.realtimeSinceStartup * 5) + 1)/2.0f);  
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, playerColor );
		
		Vector2 buttonPos;
		Vector2 buttonsOffset;
		bool buttonsColHit;
		int buttonsColFinger;
		// These locals are copies of value-type statics, so each change is written back to the
		// statics explicitly.
		if ( playerNum == 1 ) { buttonPos = Settings.cT3BtnPosP1; buttonsOffset = UICT3P1ColOffset; buttonsColHit = UICT3P1ColHit; buttonsColFinger = UICT3P1Finger; }
		else { buttonPos = Settings.cT3BtnPosP2; buttonsOffset = UICT3P2ColOffset; buttonsColHit = UICT3P2ColHit; buttonsColFinger = UICT3P2Finger; }
		
		foreach (Touch t in Input.touches)
		{
			Vector2 touchPosition = new Vector2( t.position.x , Screen.height - t.position.y );
			if ( playerNum == 2 ) touchPosition = GUIUtility.ScreenToGUIPoint( touchPosition );
			if ( t.phase == TouchPhase.Began && POverlap( touchPosition, new Rect( buttonPos.x, buttonPos.y, btnWidth, btnHeight ) ) ) 
			{
				buttonsOffset.x = buttonPos.x - touchPosition.x;
				buttonsOffset.y = buttonPos.y - touchPosition.y;
				buttonsColHit = true;
				buttonsColFinger = t.fingerId;
				if ( playerNum == 1 ) { UICT3P1ColOffset = buttonsOffset; UICT3P1ColHit = buttonsColHit; UICT3P1Finger = buttonsColFinger; }
				else { UICT3P2ColOffset = buttonsOffset; UICT3P2ColHit = buttonsColHit; UICT3P2Finger = buttonsColFinger; }
			}
			
			if ( t.phase == TouchPhase.Ended && t.fingerId == buttonsColFinger )
			{
				buttonsColHit = false;
				if ( playerNum == 1 ) { UICT3P1ColHit = buttonsColHit; UICT3P1Finger = -1; }
				else { UICT3P2ColHit = buttonsColHit; UICT3P2Finger = -1; }
			}
			
			
			if ( t.fingerId == buttonsColFinger ) if ( buttonsColHit ) 
			{
				GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 );
				
				buttonPos = touchPosition + buttonsOffset;
				
				// Example: a 720x1280 screen with 128x128 base buttons keeps x between 128 and 464
				// and y between 896 and 1024.
				if ( buttonPos.x < btnWidth )  buttonPos.x = btnWidth;
				if ( buttonPos.x + btnWidth > Screen.width - btnWidth )  buttonPos.x = Screen.width - btnWidth * 2;
				if ( buttonPos.y < Screen.height / 2f + btnHeight * 2 )  buttonPos.y = Screen.height / 2f + btnHeight * 2;
				if ( buttonPos.y + btnHeight > Screen.height - btnHeight )  buttonPos.y = Screen.height - btnHeight * 2;
				
				if ( playerNum == 1 ) Settings.cT3BtnPosP1 = buttonPos;
				else Settings.cT3BtnPosP2 = buttonPos;
			}

		}
		
		GUI.DrawTexture(new Rect(buttonPos.x, buttonPos.y, btnWidth, btnHeight), texBtn );
		
		GUI.color = savedColor;
	}
	
	/// <summary>
	/// Mouse version of DrawButtonControlType3. Every press writes the locals back to the statics,
	/// so a press that misses the button keeps the earlier offset and hit state; any release ends
	/// the drag.
	/// </summary>
	public static void wDrawButtonControlType3( Texture texBtn, int playerNum)
	{
		ControlsUI controlsOptions = (ControlsUI) GameObject.Find("GameController").GetComponent(typeof(ControlsUI));
		float btnWidth = controlsOptions.btnSize128.x;
		float btnHeight = controlsOptions.btnSize128.y;
		
		Vector2 mousePosition = new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		Color savedColor = GUI.color;
		
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 0.10f );
		GUI.DrawTexture(new Rect(0, Screen.height / 2f, btnWidth, Screen.height / 2f ), Globals.data.texLayout);
		GUI.DrawTexture(new Rect(Screen.width - btnWidth, Screen.height / 2f, btnWidth, Screen.height / 2f), Globals.data.texLayout);
		GUI.DrawTexture(new Rect(btnWidth, Screen.height / 2f, Screen.width - btnWidth * 2, btnHeight * 2), Globals.data.texLayout);
		GUI.DrawTexture(new Rect(btnWidth, Screen.height - btnHeight, Screen.width - btnWidth * 2, btnHeight), Globals.data.texLayout);
		
		float playerColor = Mathf.Lerp (0.4f, 0.6f, (Mathf.Sin (Time.realtimeSinceStartup * 5) + 1)/2.0f);  
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, playerColor );
		
		Vector2 buttonPos;
		Vector2 buttonsOffset;
		bool buttonsColHit;
		if ( playerNum == 1 ) { buttonPos = Settings.cT3BtnPosP1; buttonsOffset = UICT3P1ColOffset; buttonsColHit = UICT3P1ColHit; }
		else { mousePosition = GUIUtility.ScreenToGUIPoint( mousePosition ); buttonPos = Settings.cT3BtnPosP2; buttonsOffset = UICT3P2ColOffset; buttonsColHit = UICT3P2ColHit; }
		
		if ( Input.GetMouseButtonDown(0) )
		{
			
			if ( POverlap( mousePosition, new Rect( buttonPos.x, buttonPos.y, btnWidth, btnHeight ) ) ) 
			{
				buttonsOffset.x = buttonPos.x - mousePosition.x;
				buttonsOffset.y = buttonPos.y - mousePosition.y;
				buttonsColHit = true;
			}
			if ( playerNum == 1 ) { UICT3P1ColOffset = buttonsOffset; UICT3P1ColHit = buttonsColHit; }
			else { UICT3P2ColOffset = buttonsOffset; UICT3P2ColHit = buttonsColHit; }
		}
		
		if ( Input.GetMouseButtonUp(0)) 
		{ 
			buttonsColHit = false;
			if ( playerNum == 1 ) UICT3P1ColHit = buttonsColHit;
			else UICT3P2ColHit = buttonsColHit;
		}
		
		if ( buttonsColHit ) 
		{
			GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1 );
			
			buttonPos = mousePosition + buttonsOffset;
			
			if ( buttonPos.x < btnWidth )  buttonPos.x = btnWidth;
			if ( buttonPos.x + btnWidth > Screen.width - btnWidth )  buttonPos.x = Screen.width - btnWidth * 2;
			if ( buttonPos.y < Screen.height / 2f + btnHeight * 2 )  buttonPos.y = Screen.height / 2f + btnHeight * 2;
			if ( buttonPos.y + btnHeight > Screen.height - btnHeight )  buttonPos.y = Screen.height - btnHeight * 2;
			
			if ( playerNum == 1 ) Settings.cT3BtnPosP1 = buttonPos;
			else Settings.cT3BtnPosP2 = buttonPos;
		}
		
		GUI.DrawTexture(new Rect(buttonPos.x, buttonPos.y, btnWidth, btnHeight), texBtn );
		
		GUI.color = savedColor;
	}
	
	/// <summary>
	/// Edges are inclusive, so a point on the border counts as inside, whereas Rect.Contains
	/// excludes the right and bottom edges.
	/// </summary>
	public static bool POverlap(Vector2 point, Rect rect)
	{
		bool overlap = false;
		if ( point.x >= rect.x && point.x <= rect.x + rect.width && point.y >= rect.y && point.y <= rect.y + rect.height ) overlap = true;
		return overlap;
	}
	
	/// <summary>
	/// True if any corner of rect1 lies in rect2. The test is one-sided: a rect1 that surrounds a
	/// smaller rect2 has no corner inside it and returns false.
	/// </summary>
	public static bool QuadOverlap(Rect rect1, Rect rect2)
	{
		bool overlap = false;
		
		if ( POverlap(new Vector2( rect1.x, rect1.y ), rect2) ||
		    POverlap(new Vector2( rect1.x + rect1.width, rect1.y ), rect2) ||
		    POverlap(new Vector2( rect1.x, rect1.y + rect1.height ), rect2) ||
		    POverlap(new Vector2( rect1.x + rect1.width, rect1.y + rect1.height ), rect2) ) overlap = true;
		
		return overlap;
	}
	
	/// <summary>
	/// Runs the corner test against each rect not equal to rect1 by value, stopping at the first
	/// hit; passing the array that holds rect1 therefore skips rect1 itself.
	/// </summary>
	public static bool AllQuadsOverlap(Rect rect1, Rect[] rects)
	{
		bool overlap = false;
		
		foreach ( Rect check in rects ) if ( rect1 != check )
		{
			if ( POverlap(new Vector2( rect1.x, rect1.y ), check) ||
			    POverlap(new Vector2( rect1.x + rect1.width, rect1.y ), check) ||
			    POverlap(new Vector2( rect1.x, rect1.y + rect1.height ), check) ||
			    POverlap(new Vector2( rect1.x + rect1.width, rect1.y + rect1.height ), check) ) { overlap = true; break; }
		}
		
		return overlap;
	}
	
	/// <summary>
	/// Like AllQuadsOverlap, but rects equal to rectMask are also skipped.
	/// </summary>
	public static bool AllQuadsMaskOverlap(Rect rect1, Rect[] rects, Rect rectMask)
	{
		bool overlap = false;
		
		foreach ( Rect check in rects ) if ( rect1 != check && rectMask != check )
		{
			if ( POverlap(new Vector2( rect1.x, rect1.y ), check) ||
			    POverlap(new Vector2( rect1.x + rect1.width, rect1.y ), check) ||
			    POverlap(new Vector2( rect1.x, rect1.y + rect1.height ), check) ||
			    POverlap(new Vector2( rect1.x + rect1.width, rect1.y + rect1.height ), check) ) { overlap = true; break; }
		}
		
		return overlap;
	}

	/// <summary>
	/// True if src has a corner in another rect of rects or sticks out of frame on any side; a src
	/// lying exactly on frame's edges still passes.
	/// </summary>
	public static bool TestOverlap( Rect src, Rect[] rects, Rect frame )
	{
		bool overlap = false;

		if ( AllQuadsMaskOverlap( src, rects, src ) ) overlap = true;
		if ( src.x < frame.x
		    || src.x + src.width > frame.x + frame.width
		    || src.y < frame.y
		    || src.y + src.height > frame.y + frame.height ) overlap = true;

		return overlap;
	}

	/// <summary>
	/// Horizontal slider using the trackbar textures, with a size label drawn above; returns the
	/// slider value, which GUI.HorizontalSlider keeps between range.x and range.y.
	/// </summary>
	public static float TrackBar(Rect rect, Vector2 range, float val)
	{
		GUIStyle emptySlider = new GUIStyle();
		GUIStyle sliderThumb = new GUIStyle();

		Color savedColor = GUI.color;
		float alpha = Globals.alphaButtons*1.3f;
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, alpha );

		emptySlider.normal.background = ( Texture2D )Globals.data.trackbarBGNormal;
		emptySlider.hover.background = ( Texture2D )Globals.data.trackbarBGHover;
		sliderThumb.normal.background = ( Texture2D )Globals.data.trackbarPointNormal;
		sliderThumb.hover.background = ( Texture2D )Globals.data.trackbarPointHover;
		
		// Height scales with screen height against 1280 and the bar is centred on rect.y. Example:
		// height 100 on a 640-high screen becomes 50, y moves up 25 and the thumb is 25 wide.
		rect.height = rect.height * ( Screen.height/1280f );
		rect.y = rect.y - rect.height/2;
		
		sliderThumb.fixedWidth = rect.height/2;
		
		Texture vText = Globals.data.texSizeText;
		float textMod = 1;
		GUI.DrawTexture( new Rect(rect.x , rect.y - rect.height* textMod, rect.height * textMod * ((float)vText.width/vText.height), rect.height * textMod ), vText, ScaleMode.ScaleToFit );
		
		// Restored before the slider, so only the label uses the raised alpha.
		GUI.color = savedColor;

		return GUI.HorizontalSlider(rect, val, range.x, range.y, emptySlider, sliderThumb);
	}
	
	/// <summary>
	/// Plays a sprite sheet of frameSize cells by picking the cell from real time since startup and
	/// drawing it through texture coordinates; it loops after every cell has been shown.
	/// </summary>
	public static void DrawAnimation(Rect rect, Texture tex, Vector2 frameSize, int fps)
	{
		Vector2 offset;
		offset = default(Vector2);
		
		int frameNumX = (int) ( tex.width / frameSize.x );
		int frameNumY = (int) ( tex.height / frameSize.y );
		
		float curTime = Time.realtimeSinceStartup;
		// The frame count is ceil(time * fps); dividing by the column count puts rows passed in
		// the integer part and the column as the fraction.
		offset.x = Mathf.Ceil( curTime / ( 1 / (float) fps )) / frameNumX;
		offset.y = Mathf.Floor( offset.x ) / frameNumY;
		
		offset.y = ( offset.y - Mathf.Floor( offset.y ) );
		offset.x = offset.x - Mathf.Floor( offset.x );
		// UVs start at the bottom-left, so the row fraction is flipped. Example: 4x2 sheet, fps
		// 10, time 0.55 gives 6 frames, x 1.5 (column offset 0.5) and y 0.5, which becomes 1 - 0.5
		// - 0.5 = 0, the second row from the top.
		offset.y = 1- ( 1/ (float)frameNumY ) - offset.y;

		GUI.DrawTextureWithTexCoords( new Rect(rect.x, rect.y, rect.width, rect.height), tex, new Rect( offset.x, offset.y, frameSize.x / tex.width , frameSize.y / tex.height ) ); 
	}
}
