/*
 * Drives a menu built from UI screen objects. Public methods switch screens, set the duel and
 * story parameters, change settings and load scenes, while Update maps the Escape key to a back
 * step. Screens are GameObjects switched on and off. menuState records which one is open and is
 * set through SetMenuState, by the Escape handling, or by CheckSavedGame. The duel level index,
 * enemy count and difficulty are kept locally and are copied into the shared LoadParameters only
 * when a match starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class MenuFuncs : MonoBehaviour {
    public Image imgPreviewLevel1P;
    public Image imgPreviewLevel2P;
    public Sprite[] pvpLevelSprite;
    public string[] pvpLevelName;
    public Button btnContinue;
    public GameObject btnSoundOn, btnSoundOff, btnVibroOn, btnVibroOff;
    public GameObject scrMain, scrStory, scrNewGameConfirm, scrDuel, scrDuelP1, scrDuelP2, scrSettings, socialPanelRus, socialPanelEng, scrExit, scrLoading;
    public Text txtLevelNameP1, txtLevelNameP2, txtLevelCounterP1, txtLevelCounterP2;

    int pvpLevelNum, enemiesCount, difficulty;
    LoadParameters parameters;
    int storyProgress;
    
    int menuState; // 0-main; 1-story; 2-duel; 3-settings; 4-exit; 11-new game confirm; 21-duel 1 player / 22-duel 2 player
    int back;
    void Start() {
        pvpLevelNum = 0;
        enemiesCount = 1;
        difficulty = 1;
        Globals.maxPvPLevels = 8;
        // Needs an object named Helper that carries LoadParameters.
        parameters = (LoadParameters)GameObject.Find("Helper").GetComponent(typeof(LoadParameters));
        storyProgress = Sys.LoadInt("StoryLevel");

        // The key's mere presence, whatever its value, adds a ninth duel level; pvpLevelSprite and
        // pvpLevelName must then hold nine entries.
        if (PlayerPrefs.HasKey("SecretLevel555")) Globals.maxPvPLevels = 9;
        // With no saved story progress, Continue is disabled; the null check lets scenes without
        // this button use the script.
        if (storyProgress == 0 && btnContinue) btnContinue.interactable = false;
        SetPreviewImage();

        if (socialPanelRus) {
            if (Application.systemLanguage == SystemLanguage.Russian) { //RUS
                socialPanelRus.SetActive(true);
                socialPanelEng.SetActive(false);
            } else { //ENG
                socialPanelRus.SetActive(false);
                socialPanelEng.SetActive(true);
            }
        }
    }

    void Update() {
        // Ignored when scrMain is unassigned. From main, Escape opens the exit screen; from a
        // first-level screen it returns to main; from a duel player screen it returns to duel;
        // from the new-game confirmation it returns to story.
        if (Input.GetKeyDown(KeyCode.Escape) && scrMain) { // esc key pressed
            if (menuState == 0) { // quit?
                scrMain.SetActive(false);
                scrExit.SetActive(true);
                menuState = 4;
            } else if (menuState == 1 || menuState == 2 || menuState == 3 || menuState == 4) { // back
                scrStory.SetActive(false);
                scrDuel.SetActive(false);
                scrSettings.SetActive(false);
                scrExit.SetActive(false);
                scrMain.SetActive(true);
                menuState = 0;
            } else if (menuState == 21 || menuState == 22) { // back
                scrDuelP1.SetActive(false);
                scrDuelP2.SetActive(false);
                scrDuel.SetActive(true);
                menuState = 2;
            } else if (menuState == 11) { // back
                scrNewGameConfirm.SetActive(false);
                scrStory.SetActive(true);
                menuState = 1;
            }
        }
    }
    public void SetMenuState(int state) { menuState = state; }
    
    public void NextLevel() {
        pvpLevelNum++;
        // Mathf.Repeat wraps in both directions: with 8 levels, 7+1 becomes 0 and 0-1 becomes 7.
        pvpLevelNum = (int)Mathf.Repeat(pvpLevelNum, Globals.maxPvPLevels);
        SetPreviewImage();
    }
    public void PrevLevel() {
        pvpLevelNum--;
        pvpLevelNum = (int)Mathf.Repeat(pvpLevelNum, Globals.maxPvPLevels);
        SetPreviewImage();
    }
    public void SetPreviewImage() {
        // Skipped when no preview is assigned. Otherwise both player screens show the same level
        // and a 1-based counter; for example, index 7 of 8 shows 8/8.
        if (imgPreviewLevel1P) {
            imgPreviewLevel1P.sprite = pvpLevelSprite[pvpLevelNum];
            imgPreviewLevel2P.sprite = pvpLevelSprite[pvpLevelNum];
            txtLevelNameP1.text = pvpLevelName[pvpLevelNum];
            txtLevelNameP2.text = pvpLevelName[pvpLevelNum];
            txtLevelCounterP1.text = string.Empty + (pvpLevelNum+1) + "/" + Globals.maxPvPLevels;
            txtLevelCounterP2.text = string.Empty + (pvpLevelNum+1) + "/" + Globals.maxPvPLevels;
        }
    }
    public void SetEnemiesCount(int num) { enemiesCount = num; }
    public void SetDifficulty(int val) { difficulty = val; }
    
    public void StartDuelPvE() {
        // The scene index is the carousel index plus one, so the first preview loads scene 1.
        parameters.level = pvpLevelNum+1;
        parameters.gameMode = 1; // 1 - duel pl
        parameters.newGame = false;
        parameters.difficulty = difficulty;
        parameters.botsNum = enemiesCount;
        scrLoading.SetActive(true);
        Application.LoadLevel(parameters.level);
    }
    public void StartDuelPvP() {
        parameters.level = pvpLevelNum+1;
        parameters.gameMode = 2; // 2 - duel 2pl
        parameters.newGame = false;
        // Two-player duels carry no bots and no difficulty.
        parameters.difficulty = 0;
        parameters.botsNum = 0;
        scrLoading.SetActive(true);
        Application.LoadLevel(parameters.level);
    }
    public void StartNewGame() {
        // New game and continue load the same scene 10 and differ only in newGame.
        parameters.level = 10;
        parameters.gameMode = 3; // 3 - story
        parameters.newGame = true;
        parameters.difficulty = 1;
        parameters.botsNum = 0;
        scrLoading.SetActive(true);
        Application.LoadLevel(parameters.level);
    }
    public void LoadGame() {
        parameters.level = 10;
        parameters.gameMode = 3; // 3 - story
        parameters.newGame = false;
        parameters.difficulty = 1;
        parameters.botsNum = 0;
        scrLoading.SetActive(true);
        Application.LoadLevel(parameters.level);
    }
    public void QuitToMainMenu() {
        Globals.ClearGame();
        Application.LoadLevel(0);
        Destroy(GameObject.Find("GameController"));
    }
    public void RestartStory() {
        Globals.ClearGame();
        Globals.RestartGame();
    }
    public void SettingVibro(bool state) {
        Settings.vibro = state;
        Sys.SaveBool("SettingsVibro", Settings.vibro);
    }
    public void SettingSound(bool state) {
        Settings.sound = state;
        Sys.SaveBool("SettingsSound", Settings.sound);
        // Also sets the global listener volume from the flag, so the change is heard at once.
        AudioListener.volume = Sys.BoolToInt(state);
    }
    public void UpdateSettingButtons() {
        btnSoundOn.SetActive(Settings.sound);
        btnSoundOff.SetActive(!Settings.sound);
        btnVibroOn.SetActive(Settings.vibro);
        btnVibroOff.SetActive(!Settings.vibro);
        // Shows exactly one button of each on/off pair and reapplies the volume from the current
        // sound flag.
        AudioListener.volume = Sys.BoolToInt(Settings.sound);
    }
    public void CheckSavedGame() {
        // With saved progress, a confirmation screen appears and menuState 11 lets Escape return
        // to story; otherwise a new game starts at once.
        if (storyProgress > 0) {
            scrNewGameConfirm.SetActive(true);
            menuState = 11;
        }
        else StartNewGame();
    }
    public void OpenUrl(string url) {
        Application.OpenURL(url);
    }
    public void ExitGame() {
        Application.Quit();
    }
}
