using UnityEngine;

[System.Serializable]
public class SetupLevel : MonoBehaviour {
	
	// Название соответствующего уровня.
	public string levelName;
	
	// Маска слоёв для лучей ИИ.
	public LayerMask aiCastFilter;
	
	private LoadParameters loadParam;
	
	
	/// <summary>
	/// Needs a Helper object carrying LoadParameters in the scene. Without a level name nothing is
	/// set up, and neither the parameters nor this component are destroyed.
	/// </summary>
	public virtual void Awake () {
	
		// Получаем все загруженные параметры с предыдущей сцены.
		loadParam = (LoadParameters)GameObject.Find("Helper").GetComponent(typeof(LoadParameters));
		
		// Если на сцене не указано имя уровня, то нужно выдать ошибку.
		if(string.IsNullOrEmpty(levelName)) Debug.LogError("'Level Name' field is Null");
		else {
		
			// При наличии имени, загрузить самой сцене кол-во ботов, уровень, и.т.д.
			Globals.levelName = levelName;
			Globals.aiCastFilter = aiCastFilter;
			Globals.gameMode = loadParam.gameMode;
			Globals.difficulty = loadParam.difficulty;
			// Overwritten below for every recognised level name; any other name keeps the loaded
			// value.
			Globals.levelNum = loadParam.level;
			Globals.botsNum = loadParam.botsNum;
			Globals.newGame = loadParam.newGame;
			
			// Определение границ уровня по положению объектов рамки:
			// левой верхней границы и нижней правой.
			Globals.levelLF = GameObject.Find("Level/Frame/Lf_Top").transform.position.x;
			Globals.levelRT = GameObject.Find("Level/Frame/Rt_Bottom").transform.position.x;
			Globals.levelUP = GameObject.Find("Level/Frame/Lf_Top").transform.position.y;
			Globals.levelDN = GameObject.Find("Level/Frame/Rt_Bottom").transform.position.y;
			
			Globals.levelWidth = Globals.levelRT - Globals.levelLF;
			Globals.levelHeight = Globals.levelUP - Globals.levelDN;
			// Lf_Top gives left and top, and Rt_Bottom gives right and bottom. For example, left
			// -10, right 10, top 6 and bottom -6 give width 20, height 12 and a Rect starting at
			// (-10, -6).
			Globals.levelRect = new Rect(Globals.levelLF, Globals.levelDN, Globals.levelWidth, Globals.levelHeight);		
			
			
			
			// И установка максимального увеличения камеры на каждую сцену.
			// (Потому что камере нужны границы уровня, чтобы не вылетать за предел сцены).
			
			// УРОВЕНЬ1: *МАТРИЦА*.
			if(levelName.Equals("LevelMatrix")) {
				Globals.maxOrthoSize = 5.33f;
				Globals.levelNum = 1;
			}
			
			// УРОВЕНЬ2: *КУБ*.
			if(levelName.Equals("LevelCube")) {
				Globals.maxOrthoSize = 5.4f;
				Globals.levelNum = 2;
			}
			
			// УРОВЕНЬ3: *СТАРЫЙ ДОБРЫЙ ПАКМАН*.
			if(levelName.Equals("LevelPacMan")) {
				Globals.maxOrthoSize = 19.0f;
				Globals.levelNum = 3;
			}
			
			// УРОВЕНЬ4: *УЛИЦА*.
			if(levelName.Equals("LevelStreet")) {
				Globals.maxOrthoSize = 6.5f;
				Globals.levelNum = 4;
			}
			
			// УРОВЕНЬ5: *QUAKE*.
			if(levelName.Equals("LevelQuake")) {
				Globals.maxOrthoSize = 5.8f;
				Globals.levelNum = 5;
			}
			
			// УРОВЕНЬ6: *БОЕВАЯ КОМНАТА*.
			if(levelName.Equals("LevelBattleRoom")) {
				Globals.maxOrthoSize = 10.32f;
				Globals.levelNum = 6;
			}
			
			// УРОВЕНЬ7: *ПОД ВОДОЙ*.
			if(levelName.Equals("LevelUnderwater")) {
				Globals.maxOrthoSize = 7.82f;
				Globals.levelNum = 7;
			}
			
			// УРОВЕНЬ8: УРОВЕНЬ ДЛЯ ФУТБОЛА.
			if(levelName.Equals("LevelSoccer")) {
				Globals.maxOrthoSize = 5.6f;
				Globals.levelNum = 8;
			}
			
			// Уровень круг:
			if(levelName.Equals("LevelCircle")) {
				// No maxOrthoSize is set here or for StoryLevel, so the previous value stays.
				Globals.levelNum = 9;
			}
			
			// Запуск сюжетного уровня:
			if(levelName.Equals("StoryLevel")) {
				Globals.levelNum = 10;
			}
			
			// Создание игроков и ботов накануне начала игры в зависимости от режима.
			if(loadParam.gameMode > 0) {
				
				// Mode 1 makes one player plus botsNum bots, mode 2 makes two players, and mode 3
				// makes one player with a shadow. Any other value creates nobody.
				if(loadParam.gameMode == 1) {
					Globals.player1 = CreatePlayer(1);
					// Bots are numbered from 1, so Spawn_Bot1 through Spawn_Bot{botsNum} must
					// exist.
					for(var i = 0; i < loadParam.botsNum; i++) CreateBot(i + 1);
				}
				
				if(loadParam.gameMode == 2) {
					Globals.player1 = CreatePlayer(1);
					Globals.player2 = CreatePlayer(2);
				}
				
				if(loadParam.gameMode == 3) {
					Globals.player1 = CreatePlayer(1);
					((Stickman)Globals.player1.GetComponent(typeof(Stickman))).AddShadow();
				}
			}
			
			// Загрузочные параметры больше не нужны, их можно удалить.
			Destroy(loadParam.gameObject);
			
			// Удаляем сетап за ненадобностью.
			Destroy(this);
		}
	}
	
	
	public virtual void Update () {
	
	}
	
	
	
	public virtual GameObject CreatePlayer (int num) {
		
		var _name = "Player" + num.ToString();
		var stickman = (GameObject)Object.Instantiate(Globals.data.stickman, new Vector3(0, 0, 0), Quaternion.identity);
		// The name must be set before the Head and Center lookups, which find the parts by path
		// under it. A duplicate name can resolve to another object.
		stickman.name = _name;
		stickman.AddComponent(typeof(PlayerControl));
		((PlayerControl)stickman.GetComponent(typeof(PlayerControl))).playerNum = num;
		var pos = stickman.transform.position;
		// Only x and y come from the spawn point; z stays 0 from the instantiation.
		pos.x = GameObject.Find("Level/Spawn/Spawn_Player" + num).transform.position.x;
		pos.y = GameObject.Find("Level/Spawn/Spawn_Player" + num).transform.position.y;
		stickman.transform.position = pos;
		Sys.ChangeLayer(stickman.transform, 8);
		var _stickman = (Stickman)stickman.GetComponent(typeof(Stickman));
		_stickman.life = 1;
		_stickman.head = GameObject.Find(stickman.name + "/Head");
		_stickman.center = GameObject.Find(stickman.name + "/Center").transform;
		_stickman.root = _stickman.head.transform.root;
		_stickman.type = "Player";
		return stickman;
	}
	
	
	public virtual void CreateBot (int num) {
		
		var _name = "Bot" + num.ToString();
		var stickman = (GameObject)Object.Instantiate(Globals.data.stickman, new Vector3(0, 0, 0), Quaternion.identity);
		stickman.name = _name;
		stickman.AddComponent(typeof(AI));
		var pos = stickman.transform.position;
		pos.x = GameObject.Find("Level/Spawn/Spawn_Bot" + num).transform.position.x;
		pos.y = GameObject.Find("Level/Spawn/Spawn_Bot" + num).transform.position.y;
		stickman.transform.position = pos;
		Sys.ChangeLayer(stickman.transform, 8);
		var _stickman = (Stickman)stickman.GetComponent(typeof(Stickman));
		_stickman.life = 1;
		_stickman.head = GameObject.Find(stickman.name + "/Head");
		_stickman.center = GameObject.Find(stickman.name + "/Center").transform;
		_stickman.root = _stickman.head.transform.root;
		_stickman.type = "Bot";
		// Raised once per created bot.
		Stickman.botCount++;
		var _color = (StickmanColor)stickman.GetComponent(typeof(StickmanColor));
		_color.ChangeColor(_stickman.root, new Color(0.749f, 0.918f, 1.0f));
	}
}
