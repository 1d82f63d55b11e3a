using UnityEngine;

[System.Serializable]
public class Settings : MonoBehaviour {
	
	// Настройки звука и вибрации.
	public static bool sound;
	public static bool vibro;
	    
	// Типы управления для игроков.
	public static int ctrlTypeP1;
	public static int ctrlTypeP2;
	
	// Цвет стикменов.
	public static int colorP1;
	public static int colorP2;
	
	
	// И настройка конопочек для обоих игроков. Для второго и третьего типов управления позиции (а для второго и размеры) кастомизируются.
	public static Vector2[] cT2BtnPosP1;
	public static Vector2[] cT2BtnPosP2;
	public static Vector2 cT3BtnPosP1;
	public static Vector2 cT3BtnPosP2;
	public static float cT2BtnSizeP1;
	public static float cT2BtnSizeP2;
	
	// Для проверки изменения размера кнопок.
	private float oldCT2BtnSizeP1;
	private float oldCT2BtnSizeP2;
	
	
	public virtual void Awake () {
		// Сбивает управление при старте игры, так ложный фикс бага с джойстиками на андроиде.
		Input.ResetInputAxes();
		
		// Загадочная функция "удержания параметров при старте новой сцены".
		Object.DontDestroyOnLoad(gameObject);
		
		// Не давать экрану гаснуть никогда.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Время в игре. Нужно её всегда выставлять на 1. (Любое значение меньше 1 - замедляет игру, а больше – ускоряет).
		Time.timeScale = 1.0f;
		
		// Присвоение начальных вводных для сцены.
		Globals.levelName = "MainMenu";
	}
	
	
	/// <summary>
	/// Reads every stored setting, then refreshes the menu buttons. This needs a MainMenuController
	/// object with MenuFuncs in the scene.
	/// </summary>
	public virtual void Start () {
		
		// Загрузка сохранённых настроек.
		// Позиции кнопок второго типа управления для первого игрока.
		cT2BtnPosP1 = new Vector2[4];
		cT2BtnPosP1[0] = Sys.LoadVector2("cT2BtnPosP10");
		cT2BtnPosP1[1] = Sys.LoadVector2("cT2BtnPosP11");
		cT2BtnPosP1[2] = Sys.LoadVector2("cT2BtnPosP12");
		cT2BtnPosP1[3] = Sys.LoadVector2("cT2BtnPosP13");
		
		// Позиции кнопок второго типа управления для второго игрока.
		cT2BtnPosP2 = new Vector2[4];
		cT2BtnPosP2[0] = Sys.LoadVector2("cT2BtnPosP20");
		cT2BtnPosP2[1] = Sys.LoadVector2("cT2BtnPosP21");
		cT2BtnPosP2[2] = Sys.LoadVector2("cT2BtnPosP22");
		cT2BtnPosP2[3] = Sys.LoadVector2("cT2BtnPosP23");
		
		// Размер кнопок для первого и второго игрока.
		cT2BtnSizeP1 = Sys.LoadFloat("cT2BtnSizeP1");
		cT2BtnSizeP2 = Sys.LoadFloat("cT2BtnSizeP2");
		
		// Позиции кнопок третьего типа управления.
		cT3BtnPosP1 = Sys.LoadVector2("cT3BtnPosP1");
		cT3BtnPosP2 = Sys.LoadVector2("cT3BtnPosP2");
		
		// Ни разу не сохранённые настройки управления берутся по умолчанию.
		if(!PlayerPrefs.HasKey("cT2BtnSizeP1")) { Globals.defaultCT2BtnPosP1.CopyTo(cT2BtnPosP1, 0); cT2BtnSizeP1 = Globals.defaultCT2BtnSizeP1; }
		if(!PlayerPrefs.HasKey("cT2BtnSizeP2")) { Globals.defaultCT2BtnPosP2.CopyTo(cT2BtnPosP2, 0); cT2BtnSizeP2 = Globals.defaultCT2BtnSizeP2; }
		// The check uses the key with an X suffix, so it must match the key this vector is stored
		// under.
		if(!PlayerPrefs.HasKey("cT3BtnPosP1X")) cT3BtnPosP1 = Globals.defaultCT3BtnPosP1;
		if(!PlayerPrefs.HasKey("cT3BtnPosP2X")) cT3BtnPosP2 = Globals.defaultCT3BtnPosP2;
		
		// Цвета сикменов для игроков.
		colorP1 = Sys.LoadInt("colorP1");
		colorP2 = Sys.LoadInt("colorP2");

		// Типы управления для игроков.
		ctrlTypeP1 = Sys.LoadInt("ctrlTypeP1");
		ctrlTypeP2 = Sys.LoadInt("ctrlTypeP2");
		
		sound = Sys.LoadBool("SettingsSound");
		vibro = Sys.LoadBool("SettingsVibro");
		
		((MenuFuncs)GameObject.Find("MainMenuController").GetComponent(typeof(MenuFuncs))).UpdateSettingButtons();
	}
	
	
	/// <summary>
	/// The old sizes start at 0, so the first Update after a nonzero size is loaded flags every
	/// button for resizing. The object survives scene loads, so this check keeps running in later
	/// scenes.
	/// </summary>
	public virtual void Update () {
		
		// Если кнопки изменили размер
		// то изменить размер кнопок в игре.
		if(!cT2BtnSizeP1.Equals(oldCT2BtnSizeP1)) {
			oldCT2BtnSizeP1 = cT2BtnSizeP1;
			for(var i = 0; i < GameUI.UIP1ChangeSize.Length; i++) GameUI.UIP1ChangeSize[i] = true;
		}
		if(!cT2BtnSizeP2.Equals(oldCT2BtnSizeP2)) {
			for(var i = 0; i < GameUI.UIP2ChangeSize.Length; i++) GameUI.UIP2ChangeSize[i] = true;
			oldCT2BtnSizeP2 = cT2BtnSizeP2;
		}
	}
}
