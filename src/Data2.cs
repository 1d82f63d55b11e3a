/*
 * Makes textures assigned in the Inspector reachable from any code through static fields. Each
 * texture has a serialized instance field, set on the component in the scene, paired with a static
 * field of a similar name. Start copies every instance field into its static partner. Until some
 * instance's Start has run, the static fields stay null, so code that reads them earlier, such as
 * in another script's Awake, gets null. With several instances, the one whose Start runs last
 * decides the values.
 */
using System;
using UnityEngine;

[Serializable]
public class Data2 : MonoBehaviour
{
	/// <summary>
	/// The static fields are shared by all instances and are the ones other code reads. Unity does
	/// not serialize statics, so they are filled only by Start at run time and hold nothing while
	/// the scene is only being edited.
	/// </summary>
	[NonSerialized]
	public static Texture texLayout;

	/// <summary>
	/// Serialized instance field assigned in the Inspector; it is the source copied into texLayout,
	/// and if it is left unassigned the static receives null.
	/// </summary>
	public Texture textureLayout;

	[NonSerialized]
	public static Texture texPausedMirror;

	public Texture texturePausedMirror;

	[NonSerialized]
	public static Texture texAreYoySure;

	public Texture textureAreYoySure;

	[NonSerialized]
	public static Texture texGameLogo;

	public Texture textureGameLogo;

	[NonSerialized]
	public static Texture texYouWin;

	public Texture textureYouWin;

	[NonSerialized]
	public static Texture texYouLose;

	public Texture textureYouLose;

	[NonSerialized]
	public static Texture texRoundEnded;

	public Texture textureRoundEnded;

	[NonSerialized]
	public static Texture texRoundEndedLine;

	public Texture textureRoundEndedLine;

	[NonSerialized]
	public static Texture texTapToNextRound;

	public Texture textureTapToNextRound;

	/// <summary>
	/// For the button pairs the statics use a btn prefix and their instance sources a texBtn
	/// prefix, unlike the tex and texture pairs above; the two fields of a pair are matched by the
	/// rest of the name.
	/// </summary>
	[NonSerialized]
	public static Texture btnArcade;

	public Texture texBtnArcade;

	[NonSerialized]
	public static Texture btnDuel;

	public Texture texBtnDuel;

	[NonSerialized]
	public static Texture btn1Player;

	public Texture texBtn1Player;

	[NonSerialized]
	public static Texture btn2Players;

	public Texture texBtn2Players;

	[NonSerialized]
	public static Texture btnExit;

	public Texture texBtnExit;

	[NonSerialized]
	public static Texture btnMatrix;

	public Texture texBtnMatrix;

	[NonSerialized]
	public static Texture btnCube;

	public Texture texBtnCube;

	[NonSerialized]
	public static Texture btnPacMan;

	public Texture texBtnPacMan;

	[NonSerialized]
	public static Texture btnSoundOnIcon;

	public Texture texBtnSoundOnIcon;

	[NonSerialized]
	public static Texture btnSoundOffIcon;

	public Texture texBtnSoundOffIcon;

	[NonSerialized]
	public static Texture btnVibroOnIcon;

	public Texture texBtnVibroOnIcon;

	[NonSerialized]
	public static Texture btnVibroOffIcon;

	public Texture texBtnVibroOffIcon;

	[NonSerialized]
	public static Texture btnBack;

	public Texture texBtnBack;

	[NonSerialized]
	public static Texture btnControls;

	public Texture texBtnControls;

	[NonSerialized]
	public static Texture btnSettings;

	public Texture texBtnSettings;

	[NonSerialized]
	public static Texture btnColor;

	public Texture texBtnColor;

	[NonSerialized]
	public static Texture btnType1;

	public Texture texBtnType1;

	[NonSerialized]
	public static Texture btnType2;

	public Texture texBtnType2;

	[NonSerialized]
	public static Texture btnType3;

	public Texture texBtnType3;

	[NonSerialized]
	public static Texture btnChange;

	public Texture texBtnChange;

	[NonSerialized]
	public static Texture btnMainMenu;

	public Texture texBtnMainMenu;

	[NonSerialized]
	public static Texture btnResume;

	public Texture texBtnResume;

	[NonSerialized]
	public static Texture btnDefault;

	public Texture texBtnDefault;

	[NonSerialized]
	public static Texture btnYes;

	public Texture texBtnYes;

	[NonSerialized]
	public static Texture btnNo;

	public Texture texBtnNo;

	[NonSerialized]
	public static Texture btnTriRt;

	public Texture texBtnTriRt;

	[NonSerialized]
	public static Texture btnTriLf;

	public Texture texBtnTriLf;

	[NonSerialized]
	public static Texture btnCS;

	public Texture texBtnCS;

	[NonSerialized]
	public static Texture btnCSBG;

	public Texture texBtnCSBG;

	[NonSerialized]
	public static Texture btnCSFG;

	public Texture texBtnCSFG;

	[NonSerialized]
	public static Texture btnLfChange;

	public Texture texBtnLfChange;

	[NonSerialized]
	public static Texture btnRtChange;

	public Texture texBtnRtChange;

	[NonSerialized]
	public static Texture btnDnChange;

	public Texture texBtnDnChange;

	[NonSerialized]
	public static Texture btnUpChange;

	public Texture texBtnUpChange;

	[NonSerialized]
	public static Texture btnMarkChange;

	public Texture texBtnMarkChange;

	[NonSerialized]
	public static Texture texAnimControlType1Demo;

	public Texture textureAnimControlType1Demo;

	[NonSerialized]
	public static Texture texAnimControlType2Demo;

	public Texture textureAnimControlType2Demo;

	[NonSerialized]
	public static Texture texAnimControlType3Demo;

	public Texture textureAnimControlType3Demo;

	[NonSerialized]
	public static Texture texJoyBG;

	public Texture textureJoyBG;

	[NonSerialized]
	public static Texture texJoyBtn;

	public Texture textureJoyBtn;

	[NonSerialized]
	public static Texture btnLf;

	public Texture texBtnLf;

	[NonSerialized]
	public static Texture btnRt;

	public Texture texBtnRt;

	[NonSerialized]
	public static Texture btnDn;

	public Texture texBtnDn;

	[NonSerialized]
	public static Texture btnUp;

	public Texture texBtnUp;

	[NonSerialized]
	public static Texture texMarkBG;

	public Texture textureMarkBG;

	/// <summary>
	/// Copies each Inspector reference into its static partner with one plain assignment per pair,
	/// so the order of the lines does not matter. Unity runs it once when the component is first
	/// enabled, before its first Update, so later run-time changes to the instance fields are not
	/// seen through the statics unless Start is called again. Because it is virtual, a subclass
	/// override that does not call this version leaves every static null.
	/// </summary>
	public virtual void Start()
	{
		texLayout = textureLayout;
		texPausedMirror = texturePausedMirror;
		texAreYoySure = textureAreYoySure;
		texGameLogo = textureGameLogo;
		texYouWin = textureYouWin;
		texYouLose = textureYouLose;
		texRoundEnded = textureRoundEnded;
		texRoundEndedLine = textureRoundEndedLine;
		texTapToNextRound = textureTapToNextRound;
		btnArcade = texBtnArcade;
		btnDuel = texBtnDuel;
		btn1Player = texBtn1Player;
		btn2Players = texBtn2Players;
		btnExit = texBtnExit;
		btnMatrix = texBtnMatrix;
		btnCube = texBtnCube;
		btnPacMan = texBtnPacMan;
		btnSoundOnIcon = texBtnSoundOnIcon;
		btnSoundOffIcon = texBtnSoundOffIcon;
		btnVibroOnIcon = texBtnVibroOnIcon;
		btnVibroOffIcon = texBtnVibroOffIcon;
		btnBack = texBtnBack;
		btnControls = texBtnControls;
		btnSettings = texBtnSettings;
		btnColor = texBtnColor;
		btnType1 = texBtnType1;
		btnType2 = texBtnType2;
		btnType3 = texBtnType3;
		btnChange = texBtnChange;
		btnMainMenu = texBtnMainMenu;
		btnResume = texBtnResume;
		btnDefault = texBtnDefault;
		btnYes = texBtnYes;
		btnNo = texBtnNo;
		btnTriRt = texBtnTriRt;
		btnTriLf = texBtnTriLf;
		btnCS = texBtnCS;
		btnCSBG = texBtnCSBG;
		btnCSFG = texBtnCSFG;
		btnLfChange = texBtnLfChange;
		btnRtChange = texBtnRtChange;
		btnDnChange = texBtnDnChange;
		btnUpChange = texBtnUpChange;
		btnMarkChange = texBtnMarkChange;
		texAnimControlType1Demo = textureAnimControlType1Demo;
		texAnimControlType2Demo = textureAnimControlType2Demo;
		texAnimControlType3Demo = textureAnimControlType3Demo;
		texJoyBG = textureJoyBG;
		texJoyBtn = textureJoyBtn;
		btnLf = texBtnLf;
		btnRt = texBtnRt;
		btnDn = texBtnDn;
		btnUp = texBtnUp;
		// This is the last copy; a new texture needs both of its fields declared above and an
		// assignment added here, or its static stays null.
		texMarkBG = textureMarkBG;
	}

	/// <summary>
	/// Has an empty body; the component does its only work in Start.
	/// </summary>
	public virtual void Update()
	{
	}

	/// <summary>
	/// Has an empty body; Unity does not call a method named Main on its own.
	/// </summary>
	public virtual void Main()
	{
	}
}
