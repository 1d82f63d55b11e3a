/*
 * Draws the in-game pause menu and the round-end screens with Unity's immediate-mode GUI, and
 * applies the choices made in them. OnGUI picks which panel each player sees from
 * menuStateP1/menuStateP2. A press only records an action code in menuBtnP1/menuBtnP2. Update runs
 * early in the next frame, acts on those codes (unpausing, cycling control types, saving or
 * resetting layouts, leaving or restarting), then clears them. Shared state lives in Globals
 * (pause, game mode, game over, textures) and Settings (per-player controls and colours), and Sys
 * persists it. In gameMode 2, player two's panels are drawn rotated 180 degrees about the screen
 * centre.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameMenu : MonoBehaviour
{
    /// <summary>
    /// Button sizes in pixels, scaled from a 1280-pixel reference height and shrunk by btnScale;
    /// Start computes them once. Example: Screen.height 720 gives 720/1280 = 0.5625, times 0.7 =
    /// 0.39375, so btnSize512 is about 201.6 by 50.4.
    /// </summary>
    private Vector2 btnSize512;
    private Vector2 btnSize256;
    private Vector2 btnSize128;
    private Vector2 btnSizeCS;
    /// <summary>
    /// Shift applied to most buttons. OnGUI rebuilds it on every call, so a change made to it lasts
    /// only for that call.
    /// </summary>
    private Vector2 btnOffset;
    private float btnScale;
    /// <summary>
    /// One-frame action code for player one. OnGUI sets it on a press and Update consumes it, then
    /// resets it to 0. Examples are 1 resume, 211 to 213 control-type cycling, 2141/2142 save or
    /// reset the type-2 layout, 31 exit, and 90 restart.
    /// </summary>
    private int menuBtnP1;
    private int menuBtnP2;
    /// <summary>
    /// Player one's current panel, which persists across frames: 0 pause menu, 2 settings, 21
    /// controls, 214 type-2 layout editor, 215 type-3 editor, 22 colour, 3 exit confirmation.
    /// </summary>
    private int menuStateP1;
    /// <summary>
    /// Player two's current panel in gameMode 2: 0 menu, 1 controls, 2 colour, 14 type-2 editor, 15
    /// type-3 editor.
    /// </summary>
    private int menuStateP2;
    private bool keyEscape;
    public GUIStyle style;
    public GUITexture style2;
    
    /// <summary>
    /// Sizes the buttons from the screen height at scene start, returns both players to their first
    /// panel and clears Globals.paused, so every scene begins unpaused.
    /// </summary>
    public virtual void Start()
    {
        btnScale = 0.7f;
        // All four sizes share the factor (Screen.height / 1280) * 0.7. With a height of 1280,
        // btnSize512 is 358.4 by 89.6, and btnSize128 is 89.6 square.
        btnSize512 = new Vector2(512 * (Screen.height / 1280f) * btnScale, 128 * (Screen.height / 1280f) * btnScale);
        btnSize256 = new Vector2(256 * (Screen.height / 1280f) * btnScale, 128 * (Screen.height / 1280f) * btnScale);
        btnSize128 = new Vector2(128 * (Screen.height / 1280f) * btnScale, 128 * (Screen.height / 1280f) * btnScale);
        btnSizeCS = new Vector2(96 * (Screen.height / 1280f) * btnScale, 72 * (Screen.height / 1280f) * btnScale);
        menuBtnP1 = 0;
        menuBtnP2 = 0;
        menuStateP1 = 0;
        menuStateP2 = 0;
        Globals.paused = false;
    }

    /// <summary>
    /// May run several times per frame, once per GUI event. It only draws and records codes, and
    /// Update acts on them. Panels are tested one after another, so a press that changes a state
    /// can draw the new panel in the same call.
    /// </summary>
    public virtual void OnGUI()
    {
        // Saved so the matrix can be restored after each 180-degree rotation. Otherwise the
        // rotations would stack, and a second one would turn the next panel back upright.
        var btnMatrix = GUI.matrix;
        var scaleV = Screen.height / 1280f;
        var defaultColor = GUI.color;
        // The demo animation area is 1.2 times a wide button's width, with height at a 1.5:1
        // ratio, close to the 512 by 341 frame size passed below.
        var texAnimSize = new Vector2(btnSize512.x * 1.2f, btnSize512.x * 1.2f / 1.5f);
        // The default offset is 20 reference pixels upward. gameMode 1 raises it to 100, so at a
        // height of 1280 the rows shift by -20 or -100 pixels.
        btnOffset = new Vector2(0 * (Screen.height / 1280f), -20 * (Screen.height / 1280f));
        if (Globals.gameMode == 1)
        {
            btnOffset.y = -100 * (Screen.height / 1280f);
        }
        // The pause overlay appears only while paused with the menu enabled. The round-end screens
        // below are checked separately.
        if (Globals.paused && Globals.gameMenuEnabled)
        {
            // Tints the full-screen texLayout black at 70% alpha to darken the frozen game behind
            // the menu.
            GUI.color = Color.black;
            var shadeColor = GUI.color;
            shadeColor.a = 0.7f;
            GUI.color = shadeColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Globals.data.texLayout, ScaleMode.StretchToFill);
            // Restores the incoming colour so the title and buttons draw untinted.
            GUI.color = defaultColor;
            var BigLogoSize = 1.5f;
            // The title is hidden on the exit-confirmation panel so it does not overlap the
            // confirmation image.
            if (menuStateP1 != 3)
            {
                if (Globals.gameMode == 1)
                {
                    // Centred horizontally at one third of the screen height, lifted by 15 scaled
                    // pixels, and drawn at 1.5 times its pixel size scaled by height.
                    GUI.DrawTexture(new Rect(Screen.width / 2f - Globals.data.texPausedNormal.width * scaleV * BigLogoSize / 2f, Screen.height / 3f - Globals.data.texPausedNormal.height * scaleV * BigLogoSize / 2f - 15f * scaleV * BigLogoSize, Globals.data.texPausedNormal.width * scaleV * BigLogoSize, Globals.data.texPausedNormal.height * scaleV * BigLogoSize), Globals.data.texPausedNormal, ScaleMode.StretchToFill);
                }
                if (Globals.gameMode == 2)
                {
                    // In gameMode 2 the title sits at the vertical centre, between the two
                    // players' halves.
                    GUI.DrawTexture(new Rect(Screen.width / 2f - Globals.data.texPausedMirror.width * scaleV * BigLogoSize / 2f, Screen.height / 2f - Globals.data.texPausedMirror.height * scaleV * BigLogoSize / 2f, Globals.data.texPausedMirror.width * scaleV * BigLogoSize, Globals.data.texPausedMirror.height * scaleV * BigLogoSize), Globals.data.texPausedMirror, ScaleMode.StretchToFill);
                }
            }
            // Main pause panel. Rows are placed at Screen.height minus n times the button height
            // (n = 5, 4, 3, 1), so row 2 stays empty above Back. Back reports the same code as
            // Resume.
            if (menuStateP1 == 0)
            {
                // Code 1 makes the next Update unpause. The panel state is left as it is, and
                // Update resets it to 0 whenever Escape pauses again.
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 5 + btnOffset.y, btnSize512.x, btnSize512.y), "P1Resume", Globals.data.btnResume))
                {
                    menuBtnP1 = 1;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 4 + btnOffset.y, btnSize512.x, btnSize512.y), "P1Settings", Globals.data.btnSettings))
                {
                    menuBtnP1 = 2;
                    menuStateP1 = 2;
                }
                // Opens the confirmation panel. Nothing leaves the level until Yes reports code
                // 31.
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 3 + btnOffset.y, btnSize512.x, btnSize512.y), "P1MainMenu", Globals.data.btnMainMenu))
                {
                    menuBtnP1 = 3;
                    menuStateP1 = 3;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1BackToGame", Globals.data.btnBack))
                {
                    menuBtnP1 = 1;
                }
            }
            if (menuStateP1 == 2)
            {
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 4 + btnOffset.y, btnSize512.x, btnSize512.y), "P1Controls", Globals.data.btnControls))
                {
                    menuStateP1 = 21;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 3 + btnOffset.y, btnSize512.x, btnSize512.y), "P1Color", Globals.data.btnColor))
                {
                    menuStateP1 = 22;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1BackToGameMenu", Globals.data.btnBack))
                {
                    menuStateP1 = 0;
                }
            }
            // Controls panel. The demo animation and the name-button texture follow
            // Settings.ctrlTypeP1 (0, 1 or 2). Only types 1 and 2 get a Change button, which opens
            // that type's layout editor.
            if (menuStateP1 == 21)
            {
                Texture texBtnCT = null;
                if (Settings.ctrlTypeP1 == 0)
                {
                    GameUI.DrawAnimation(new Rect(Screen.width / 2f - texAnimSize.x / 2, Screen.height - btnSize512.y * 3.7f - texAnimSize.y + btnOffset.y, texAnimSize.x, texAnimSize.y), Globals.data.texAnimControlType1Demo, new Vector2(512, 341), 6);
                    texBtnCT = Globals.data.btnType1;
                }
                if (Settings.ctrlTypeP1 == 1)
                {
                    GameUI.DrawAnimation(new Rect(Screen.width / 2f - texAnimSize.x / 2, Screen.height - btnSize512.y * 3.7f - texAnimSize.y + btnOffset.y, texAnimSize.x, texAnimSize.y), Globals.data.texAnimControlType2Demo, new Vector2(512, 341), 2);
                    texBtnCT = Globals.data.btnType2;
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 2.5f + btnOffset.y, btnSize512.x, btnSize512.y), "P1ControlTypeChange", Globals.data.btnChange))
                    {
                        menuBtnP1 = 214;
                        menuStateP1 = 214;
                    }
                }
                if (Settings.ctrlTypeP1 == 2)
                {
                    GameUI.DrawAnimation(new Rect(Screen.width / 2f - texAnimSize.x / 2, Screen.height - btnSize512.y * 3.7f - texAnimSize.y + btnOffset.y, texAnimSize.x, texAnimSize.y), Globals.data.texAnimControlType3Demo, new Vector2(512, 341), 2);
                    texBtnCT = Globals.data.btnType3;
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 2.5f + btnOffset.y, btnSize512.x, btnSize512.y), "P1ControlTypeChange2", Globals.data.btnChange))
                    {
                        menuBtnP1 = 215;
                        menuStateP1 = 215;
                    }
                }
                // Pressing the type name reports 211, which Update treats like the right arrow
                // (213) and cycles forward.
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 3.5f + btnOffset.y, btnSize512.x, btnSize512.y), "P1ControlType", texBtnCT))
                {
                    menuBtnP1 = 211;
                }
                // The arrows are square 128 buttons placed just outside the left and right edges
                // of the name button. btnSize128.y equals btnSize512.y, so the factor 3.5 puts
                // them on the same row as the name button.
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 - btnSize128.x + btnOffset.x, Screen.height - btnSize128.y * 3.5f + btnOffset.y, btnSize128.x, btnSize128.y), "P1SwitchControlLeft", Globals.data.btnTriLf))
                {
                    menuBtnP1 = 212;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f + btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize128.y * 3.5f + btnOffset.y, btnSize128.x, btnSize128.y), "P1SwitchControlRight", Globals.data.btnTriRt))
                {
                    menuBtnP1 = 213;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1BackToSettings", Globals.data.btnBack))
                {
                    menuStateP1 = 2;
                }
            }
            // Type-2 layout editor. The track bar keeps the button size between 1 and 1.5. The
            // four direction buttons, indexed 0 to 3, are drawn at the saved positions for player
            // 1.
            if (menuStateP1 == 214)
            {
                Settings.cT2BtnSizeP1 = GameUI.TrackBar(new Rect(20, Screen.height / 2f + btnSize512.y * 2 + btnOffset.y + btnSize512.y / 2, Screen.width / 2.5f, btnSize512.y), new Vector2(1f, 1.5f), Settings.cT2BtnSizeP1);
                GameUI.DrawButtonControlType2(Globals.data.btnLfChange, 0, Settings.cT2BtnPosP1[0], 1);
                GameUI.DrawButtonControlType2(Globals.data.btnRtChange, 1, Settings.cT2BtnPosP1[1], 1);
                GameUI.DrawButtonControlType2(Globals.data.btnDnChange, 2, Settings.cT2BtnPosP1[2], 1);
                GameUI.DrawButtonControlType2(Globals.data.btnUpChange, 3, Settings.cT2BtnPosP1[3], 1);
                // Back is shifted right by a tenth of a button width relative to the Default
                // button below it.
                var backOffsetX = btnSize512.x / 10f;
                // Code 2141 makes Update save the four positions and the size.
                if (GameUI.Button(new Rect(Screen.width - btnSize512.x + btnOffset.x + backOffsetX, Screen.height / 2f + btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1BackToControls", Globals.data.btnBack))
                {
                    menuStateP1 = 21;
                    menuBtnP1 = 2141;
                }
                // Code 2142 restores the defaults in Settings only. They are saved when Back is
                // pressed or when Escape unpauses from this panel.
                if (GameUI.Button(new Rect(Screen.width - btnSize512.x + btnOffset.x, Screen.height / 2f + btnSize512.y * 2 + btnOffset.y, btnSize512.x, btnSize512.y), "P1DefaultControlType2", Globals.data.btnDefault))
                {
                    menuBtnP1 = 2142;
                }
            }
            // Resets the vertical offset to the default 20 reference pixels. In gameMode 1 this
            // panel therefore ignores the 100-pixel lift for this call only.
            if (menuStateP1 == 215)
            {
                btnOffset.y = -20 * (Screen.height / 1280f);
                GameUI.DrawButtonControlType3(Globals.data.btnMarkChange, 1);
                // Code 2151 makes Update save Settings.cT3BtnPosP1. Code 2152 only resets it.
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1BackToControls2", Globals.data.btnBack))
                {
                    menuStateP1 = 21;
                    menuBtnP1 = 2151;
                }
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height / 2f + btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1DefaultControlType3", Globals.data.btnDefault))
                {
                    menuBtnP1 = 2152;
                }
            }
            // Colour panel. The palette pivot moves up one row in gameMode 1 (5 rows instead of 4)
            // to match that mode's larger offset.
            if (menuStateP1 == 22)
            {
                Vector2 pivot = new Vector2(Screen.width / 2f, Screen.height - btnSize512.y * 4);
                if (Globals.gameMode == 1)
                {
                    pivot = new Vector2(Screen.width / 2f, Screen.height - btnSize512.y * 5);
                }
                GameUI.ColorPalette(pivot, Globals.data.btnCS, Globals.data.btnCSBG, Globals.data.btnCSFG, 1);
                // Code 221 makes Update persist Settings.colorP1.
                if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P1BackToSettings2", Globals.data.btnBack))
                {
                    menuStateP1 = 2;
                    menuBtnP1 = 221;
                }
            }
            // Exit confirmation. The Yes/No buttons divide btnSize256 by btnScale, which undoes
            // the 0.7 shrink. At a height of 1280 they are 256 by 128, with Yes at the left edge
            // and No flush with the right edge.
            if (menuStateP1 == 3)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2f - Globals.data.texAreYoySure.width * scaleV / 2 + btnOffset.x, Screen.height / 2f + btnOffset.y, Globals.data.texAreYoySure.width * scaleV, Globals.data.texAreYoySure.height * scaleV), Globals.data.texAreYoySure, ScaleMode.ScaleToFit);
                // Code 31 makes Update clear the game, load scene 0 and destroy this object.
                if (GameUI.Button(new Rect(btnOffset.x, Screen.height / 2f + btnSize256.y / btnScale * 1.5f + btnOffset.y, btnSize256.x / btnScale, btnSize256.y / btnScale), "P1GameMenuExitConfirmYes", Globals.data.btnYes))
                {
                    menuBtnP1 = 31;
                }
                // No switches back to the main panel at once, so Update has nothing to do for code
                // 32.
                if (GameUI.Button(new Rect(Screen.width - btnSize256.x / btnScale + btnOffset.x, Screen.height / 2f + btnSize256.y / btnScale * 1.5f + btnOffset.y, btnSize256.x / btnScale, btnSize256.y / btnScale), "P1GameMenuExitConfirmNo", Globals.data.btnNo))
                {
                    menuBtnP1 = 32;
                    menuStateP1 = 0;
                }
            }
            // Player two's panels exist only in gameMode 2. Each block rotates 180 degrees about
            // the centre and restores btnMatrix before the next block, so a state change made
            // mid-call still draws the next panel with exactly one rotation.
            if (Globals.gameMode == 2)
            {
                if (menuStateP2 == 0)
                {
                    GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
                    // Both menu entries set the code and the state together, so the chosen panel
                    // is drawn later in this same call.
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 4 + btnOffset.y, btnSize512.x, btnSize512.y), "P2Controls", Globals.data.btnControls))
                    {
                        menuBtnP2 = 1;
                        menuStateP2 = 1;
                    }
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 3 + btnOffset.y, btnSize512.x, btnSize512.y), "P2Color", Globals.data.btnColor))
                    {
                        menuBtnP2 = 2;
                        menuStateP2 = 2;
                    }
                    GUI.matrix = btnMatrix;
                }
                if (menuStateP2 == 1)
                {
                    GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
                    Texture texBtnCTP2 = null;
                    if (Settings.ctrlTypeP2 == 0)
                    {
                        GameUI.DrawAnimation(new Rect(Screen.width / 2f - texAnimSize.x / 2, Screen.height - btnSize512.y * 3.7f - texAnimSize.y + btnOffset.y, texAnimSize.x, texAnimSize.y), Globals.data.texAnimControlType1Demo, new Vector2(512, 341), 6);
                        texBtnCTP2 = Globals.data.btnType1;
                    }
                    if (Settings.ctrlTypeP2 == 1)
                    {
                        GameUI.DrawAnimation(new Rect(Screen.width / 2f - texAnimSize.x / 2, Screen.height - btnSize512.y * 3.7f - texAnimSize.y + btnOffset.y, texAnimSize.x, texAnimSize.y), Globals.data.texAnimControlType2Demo, new Vector2(512, 341), 2);
                        texBtnCTP2 = Globals.data.btnType2;
                        if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 2.5f + btnOffset.y, btnSize512.x, btnSize512.y), "P1ControlTypeChange", Globals.data.btnChange))
                        {
                            menuBtnP2 = 14;
                            menuStateP2 = 14;
                        }
                    }
                    if (Settings.ctrlTypeP2 == 2)
                    {
                        GameUI.DrawAnimation(new Rect(Screen.width / 2f - texAnimSize.x / 2, Screen.height - btnSize512.y * 3.7f - texAnimSize.y + btnOffset.y, texAnimSize.x, texAnimSize.y), Globals.data.texAnimControlType3Demo, new Vector2(512, 341), 2);
                        texBtnCTP2 = Globals.data.btnType3;
                        if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 2.5f + btnOffset.y, btnSize512.x, btnSize512.y), "P1ControlTypeChange2", Globals.data.btnChange))
                        {
                            menuBtnP2 = 15;
                            menuStateP2 = 15;
                        }
                    }
                    // As for player one, pressing the type name (11) and the right arrow (13) both
                    // cycle forward.
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y * 3.5f + btnOffset.y, btnSize512.x, btnSize512.y), "P2ControlType", texBtnCTP2))
                    {
                        menuBtnP2 = 11;
                    }
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 - btnSize128.x + btnOffset.x, Screen.height - btnSize128.y * 3.5f + btnOffset.y, btnSize128.x, btnSize128.y), "P2SwitchControlLeft", Globals.data.btnTriLf))
                    {
                        menuBtnP2 = 12;
                    }
                    if (GameUI.Button(new Rect(Screen.width / 2f + btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize128.y * 3.5f + btnOffset.y, btnSize128.x, btnSize128.y), "P2SwitchControlRight", Globals.data.btnTriRt))
                    {
                        menuBtnP2 = 13;
                    }
                    // Back needs no Update action because only the panel changes.
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P2BackToGameMenu", Globals.data.btnBack))
                    {
                        menuStateP2 = 0;
                    }
                    GUI.matrix = btnMatrix;
                }
                if (menuStateP2 == 2)
                {
                    GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
                    // The pivot uses the four-row position with no mode check, because this code
                    // runs only in gameMode 2.
                    GameUI.ColorPalette(new Vector2(Screen.width / 2f, Screen.height - btnSize512.y * 4), Globals.data.btnCS, Globals.data.btnCSBG, Globals.data.btnCSFG, 2);
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P2BackToControls", Globals.data.btnBack))
                    {
                        menuStateP2 = 0;
                        menuBtnP2 = 21;
                    }
                    GUI.matrix = btnMatrix;
                }
                // Same layout editor as player one's, reading player two's positions and size and
                // passing player index 2. Codes 141/142 save or reset through Update.
                if (menuStateP2 == 14)
                {
                    GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
                    Settings.cT2BtnSizeP2 = GameUI.TrackBar(new Rect(20, Screen.height / 2f + btnSize512.y * 2 + btnOffset.y + btnSize512.y / 2, Screen.width / 2.5f, btnSize512.y), new Vector2(1f, 1.5f), Settings.cT2BtnSizeP2);
                    GameUI.DrawButtonControlType2(Globals.data.btnLfChange, 0, Settings.cT2BtnPosP2[0], 2);
                    GameUI.DrawButtonControlType2(Globals.data.btnRtChange, 1, Settings.cT2BtnPosP2[1], 2);
                    GameUI.DrawButtonControlType2(Globals.data.btnDnChange, 2, Settings.cT2BtnPosP2[2], 2);
                    GameUI.DrawButtonControlType2(Globals.data.btnUpChange, 3, Settings.cT2BtnPosP2[3], 2);
                    var backOffsetXP2 = btnSize512.x / 10f;
                    if (GameUI.Button(new Rect(Screen.width - btnSize512.x + btnOffset.x + backOffsetXP2, Screen.height / 2f + btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P2BackToControls2", Globals.data.btnBack))
                    {
                        menuStateP2 = 1;
                        menuBtnP2 = 141;
                    }
                    if (GameUI.Button(new Rect(Screen.width - btnSize512.x + btnOffset.x, Screen.height / 2f + btnSize512.y * 2 + btnOffset.y, btnSize512.x, btnSize512.y), "P2DefaultControlType2", Globals.data.btnDefault))
                    {
                        menuBtnP2 = 142;
                    }
                    GUI.matrix = btnMatrix;
                }
                // Code 151 saves player two's type-3 position and 152 resets it to the default.
                if (menuStateP2 == 15)
                {
                    GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
                    GameUI.DrawButtonControlType3(Globals.data.btnMarkChange, 2);
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height - btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P2BackToGameMenu2", Globals.data.btnBack))
                    {
                        menuStateP2 = 1;
                        menuBtnP2 = 151;
                    }
                    if (GameUI.Button(new Rect(Screen.width / 2f - btnSize512.x / 2 + btnOffset.x, Screen.height / 2f + btnSize512.y + btnOffset.y, btnSize512.x, btnSize512.y), "P2DefaultControlType3", Globals.data.btnDefault))
                    {
                        menuBtnP2 = 152;
                    }
                    GUI.matrix = btnMatrix;
                }
            }
        }
        // Single-player round end. Lives of all "Bot" stickmen are summed. The result is a win
        // when that total is at most 0, for example bots at 0 and 0. A bot left at 5 gives a loss,
        // and with no bots the total stays 0 and counts as a win.
        if (Globals.gameOver && Globals.gameMode == 1)
        {
            GUI.color = Color.black;
            var shadeColor = GUI.color;
            shadeColor.a = 0.7f;
            GUI.color = shadeColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Globals.data.texLayout, ScaleMode.StretchToFill);
            var hpPlayer = 0f;
            var hpEnemies = 0f;
            foreach (var stickman in Stickman.collection)
            {
                if (stickman.type.Equals("Player"))
                {
                    hpPlayer = stickman.life;
                }
                if (stickman.type.Equals("Bot"))
                {
                    hpEnemies += stickman.life;
                }
            }
            var texMessage = Globals.data.texYouLose;
            if (hpEnemies <= 0)
            {
                texMessage = Globals.data.texYouWin;
            }
            // Three lines are centred at fixed fractions of the height. At a height of 1280 their
            // centres are about 698, 914 and 1120 pixels from the top, each scaled from the wide
            // button's height.
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 2.2f), btnSize512.y, Globals.data.texRoundEnded, new Color(0.890625f, 0.828125f, 0.76171875f, 0.4f));
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 3.5f), btnSize512.y * 1.5f, texMessage, Color.white);
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 8f), btnSize512.y * 2, Globals.data.texTapToRestart, new Color(0.890625f, 0.828125f, 0.76171875f, 0.7f));
            // A tap sets code 90, and the next Update calls Globals.RestartGame.
            if (GameUI.TapScreen())
            {
                menuBtnP1 = 90;
            }
        }
        if (Globals.gameOver && Globals.gameMode == 2)
        {
            GUI.color = Color.black;
            var shadeColor = GUI.color;
            shadeColor.a = 0.7f;
            GUI.color = shadeColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Globals.data.texLayout, ScaleMode.StretchToFill);
            GUI.color = Color.white;
            var lineColor = GUI.color;
            lineColor.a = 0.7f;
            GUI.color = lineColor;
            var lineSpacing = 8 * (Screen.height / 1280f);
            GUI.DrawTexture(new Rect(0, Screen.height / 2f - lineSpacing / 2, Screen.width, lineSpacing), Globals.data.texRoundEndedLine, ScaleMode.StretchToFill);
            GUI.color = defaultColor;
            Stickman player1 = null;
            Stickman player2 = null;
            // Requires stickmen named "Player1" and "Player2" in Stickman.collection. If either is
            // absent, reading its life below throws a NullReferenceException.
            foreach (var stickman in Stickman.collection)
            {
                if (stickman.name.Equals("Player1"))
                {
                    player1 = stickman;
                }
                if (stickman.name.Equals("Player2"))
                {
                    player2 = stickman;
                }
            }
            var texP1 = Globals.data.texYouWin;
            var texP2 = Globals.data.texYouWin;
            // A tie counts as a loss for player one. For example, lives of 30 and 30 show "lose"
            // on player one's half and "win" on player two's.
            if (player1.life <= player2.life)
            {
                texP1 = Globals.data.texYouLose;
            }
            else
            {
                texP2 = Globals.data.texYouLose;
            }
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 2.2f), btnSize512.y, Globals.data.texRoundEnded, new Color(0.890625f, 0.828125f, 0.76171875f, 0.4f));
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 3.5f), btnSize512.y * 1.5f, texP1, Color.white);
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 8f), btnSize512.y * 2, Globals.data.texTapToRestart, new Color(0.890625f, 0.828125f, 0.76171875f, 0.7f));
            // Repeats the three lines rotated 180 degrees so player two reads them from the
            // opposite side. The matrix is then restored before the tap check.
            GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width / 2f, Screen.height / 2f));
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 2.2f), btnSize512.y, Globals.data.texRoundEnded, new Color(0.890625f, 0.828125f, 0.76171875f, 0.4f));
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 3.5f), btnSize512.y * 1.5f, texP2, Color.white);
            GameUI.DrawTextImage(new Vector2(Screen.width / 2f, Screen.height - Screen.height / 8f), btnSize512.y * 2, Globals.data.texTapToRestart, new Color(0.890625f, 0.828125f, 0.76171875f, 0.7f));
            GUI.matrix = btnMatrix;
            if (GameUI.TapScreen())
            {
                menuBtnP1 = 90;
            }
        }
    }

    /// <summary>
    /// Runs once per frame, before that frame's OnGUI. It toggles pause on Escape, acts on the
    /// codes recorded during the previous frame's OnGUI, and finally clears them.
    /// </summary>
    public virtual void Update()
    {
        keyEscape = false;
        // Escape has no effect in the level named "MainMenu" or while the game menu is disabled.
        if (!Globals.levelName.Equals("MainMenu") && Globals.gameMenuEnabled && Input.GetKeyDown(KeyCode.Escape))
        {
            Globals.paused = !Globals.paused;
            if (Globals.paused)
            {
                // A time scale of 0 freezes time-scaled gameplay. Both players restart at their
                // first panel.
                Time.timeScale = 0;
                menuStateP1 = 0;
                menuStateP2 = 0;
            }
            else
            {
                Time.timeScale = 1;
                // Volume comes from the sound setting converted by Sys.BoolToInt. After that,
                // whichever editor or colour panel each player had open is saved, so edits made
                // without pressing Back are kept. The keys match the Back handlers below.
                AudioListener.volume = Sys.BoolToInt(Settings.sound);
                if (menuStateP1 == 214)
                {
                    Sys.SaveVector2("cT2BtnPosP10", Settings.cT2BtnPosP1[0]);
                    Sys.SaveVector2("cT2BtnPosP11", Settings.cT2BtnPosP1[1]);
                    Sys.SaveVector2("cT2BtnPosP12", Settings.cT2BtnPosP1[2]);
                    Sys.SaveVector2("cT2BtnPosP13", Settings.cT2BtnPosP1[3]);
                    Sys.SaveFloat("cT2BtnSizeP1", Settings.cT2BtnSizeP1);
                }
                if (menuStateP1 == 215)
                {
                    Sys.SaveVector2("cT3BtnPosP1", Settings.cT3BtnPosP1);
                }
                if (menuStateP1 == 22)
                {
                    Sys.SaveInt("colorP1", Settings.colorP1);
                }
                if (menuStateP2 == 14)
                {
                    Sys.SaveVector2("cT2BtnPosP20", Settings.cT2BtnPosP2[0]);
                    Sys.SaveVector2("cT2BtnPosP21", Settings.cT2BtnPosP2[1]);
                    Sys.SaveVector2("cT2BtnPosP22", Settings.cT2BtnPosP2[2]);
                    Sys.SaveVector2("cT2BtnPosP23", Settings.cT2BtnPosP2[3]);
                    Sys.SaveFloat("cT2BtnSizeP2", Settings.cT2BtnSizeP2);
                }
                if (menuStateP2 == 15)
                {
                    Sys.SaveVector2("cT3BtnPosP2", Settings.cT3BtnPosP2);
                }
                if (menuStateP2 == 2)
                {
                    Sys.SaveInt("colorP2", Settings.colorP2);
                }
            }
        }
        // Resume unpauses like Escape but saves nothing. Code 1 comes only from the main panel,
        // where player one has no editor open.
        if (menuBtnP1 == 1)
        {
            Globals.paused = false;
            Time.timeScale = 1;
            AudioListener.volume = Sys.BoolToInt(Settings.sound);
        }
        // 211 and 213 cycle forward 0, 1, 2, then back to 0. 212 cycles backward, so 0 goes to 2.
        // Each change is saved at once under "ctrlTypeP1".
        if (menuBtnP1 == 211)
        {
            Settings.ctrlTypeP1++;
            if (Settings.ctrlTypeP1 > 2)
                Settings.ctrlTypeP1 = 0;
            Sys.SaveInt("ctrlTypeP1", Settings.ctrlTypeP1);
        }
        if (menuBtnP1 == 212)
        {
            Settings.ctrlTypeP1--;
            if (Settings.ctrlTypeP1 < 0)
                Settings.ctrlTypeP1 = 2;
            Sys.SaveInt("ctrlTypeP1", Settings.ctrlTypeP1);
        }
        if (menuBtnP1 == 213)
        {
            Settings.ctrlTypeP1++;
            if (Settings.ctrlTypeP1 > 2)
                Settings.ctrlTypeP1 = 0;
            Sys.SaveInt("ctrlTypeP1", Settings.ctrlTypeP1);
        }
        if (menuBtnP1 == 2141)
        {
            // Each position is saved under the player key plus its index (0 to 3), together with
            // the size, the same keys the unpause path uses.
            Sys.SaveVector2("cT2BtnPosP10", Settings.cT2BtnPosP1[0]);
            Sys.SaveVector2("cT2BtnPosP11", Settings.cT2BtnPosP1[1]);
            Sys.SaveVector2("cT2BtnPosP12", Settings.cT2BtnPosP1[2]);
            Sys.SaveVector2("cT2BtnPosP13", Settings.cT2BtnPosP1[3]);
            Sys.SaveFloat("cT2BtnSizeP1", Settings.cT2BtnSizeP1);
        }
        if (menuBtnP1 == 2142)
        {
            // Copies the defaults element by element into the existing Settings array. The
            // elements are Vector2 values, so later edits leave the defaults unchanged, and
            // nothing is persisted until Back or unpause.
            Settings.cT2BtnPosP1[0] = Globals.defaultCT2BtnPosP1[0];
            Settings.cT2BtnPosP1[1] = Globals.defaultCT2BtnPosP1[1];
            Settings.cT2BtnPosP1[2] = Globals.defaultCT2BtnPosP1[2];
            Settings.cT2BtnPosP1[3] = Globals.defaultCT2BtnPosP1[3];
            Settings.cT2BtnSizeP1 = Globals.defaultCT2BtnSizeP1;
        }
        if (menuBtnP1 == 2151)
        {
            Sys.SaveVector2("cT3BtnPosP1", Settings.cT3BtnPosP1);
        }
        if (menuBtnP1 == 2152)
        {
            // Vector2 is a value type, so this copy is independent of Globals.defaultCT3BtnPosP1.
            Settings.cT3BtnPosP1 = Globals.defaultCT3BtnPosP1;
        }
        if (menuBtnP1 == 221)
        {
            Sys.SaveInt("colorP1", Settings.colorP1);
        }
        if (menuBtnP1 == 31)
        {
            // Clears game state, loads the scene at build index 0 and destroys this menu object.
            Globals.ClearGame();
            Application.LoadLevel(0);
            UnityEngine.Object.Destroy(gameObject);
        }
        // Player two's codes mirror player one's: 11 and 13 cycle forward, 12 backward, and each
        // is saved under "ctrlTypeP2".
        if (menuBtnP2 == 11)
        {
            Settings.ctrlTypeP2++;
            if (Settings.ctrlTypeP2 > 2)
                Settings.ctrlTypeP2 = 0;
            Sys.SaveInt("ctrlTypeP2", Settings.ctrlTypeP2);
        }
        if (menuBtnP2 == 12)
        {
            Settings.ctrlTypeP2--;
            if (Settings.ctrlTypeP2 < 0)
                Settings.ctrlTypeP2 = 2;
            Sys.SaveInt("ctrlTypeP2", Settings.ctrlTypeP2);
        }
        if (menuBtnP2 == 13)
        {
            Settings.ctrlTypeP2++;
            if (Settings.ctrlTypeP2 > 2)
                Settings.ctrlTypeP2 = 0;
            Sys.SaveInt("ctrlTypeP2", Settings.ctrlTypeP2);
        }
        if (menuBtnP2 == 141)
        {
            Sys.SaveVector2("cT2BtnPosP20", Settings.cT2BtnPosP2[0]);
            Sys.SaveVector2("cT2BtnPosP21", Settings.cT2BtnPosP2[1]);
            Sys.SaveVector2("cT2BtnPosP22", Settings.cT2BtnPosP2[2]);
            Sys.SaveVector2("cT2BtnPosP23", Settings.cT2BtnPosP2[3]);
            Sys.SaveFloat("cT2BtnSizeP2", Settings.cT2BtnSizeP2);
        }
        if (menuBtnP2 == 142)
        {
            // Same element-wise default reset as player one's, and it likewise waits for Back or
            // unpause before it is saved.
            Settings.cT2BtnPosP2[0] = Globals.defaultCT2BtnPosP2[0];
            Settings.cT2BtnPosP2[1] = Globals.defaultCT2BtnPosP2[1];
            Settings.cT2BtnPosP2[2] = Globals.defaultCT2BtnPosP2[2];
            Settings.cT2BtnPosP2[3] = Globals.defaultCT2BtnPosP2[3];
            Settings.cT2BtnSizeP2 = Globals.defaultCT2BtnSizeP2;
        }
        if (menuBtnP2 == 151)
        {
            Sys.SaveVector2("cT3BtnPosP2", Settings.cT3BtnPosP2);
        }
        if (menuBtnP2 == 152)
        {
            Settings.cT3BtnPosP2 = Globals.defaultCT3BtnPosP2;
        }
        if (menuBtnP2 == 21)
        {
            Sys.SaveInt("colorP2", Settings.colorP2);
        }
        // Code 90 comes from a tap on either round-end screen.
        if (menuBtnP1 == 90)
        {
            Globals.RestartGame();
        }
        // Clearing the codes here makes each press act exactly once. Codes set by this frame's
        // later OnGUI calls survive until the next Update.
        menuBtnP1 = 0;
        menuBtnP2 = 0;
    }
}
