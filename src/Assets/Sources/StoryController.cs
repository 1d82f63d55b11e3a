/*
 * Runs a story mode as a row of screens, each Globals.levelWidth wide and indexed by progress.
 * Start either begins a new game at screen 1 or reloads progress from "StoryLevel" and moves the
 * level frame, colliders, player and ambient loops to match. Each Update copies the level bounds
 * from the two frame corners into Globals and removes bots that are no longer alive. When none is
 * left alive, it advances progress, saves it and points the camera at the next screen. While
 * screenIsReady is false, the frame slides along with the player and ambient volumes crossfade.
 * Once the player passes the screen's right edge, a bot (the boss on screen 33) is spawned, and
 * screens 14, 16 and 32 are skipped; game mode 3, the boss screen and CheckPositions add the
 * ending paths.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StoryController : MonoBehaviour
{
	// gameing settings ------------------------------------------
	public int					progress		= 0;

	public Transform			levelFrame;
	public Transform			frame_Lf_Top;
	public Transform			frame_Rt_Bottom;
	public Transform			levelColliders;
	public Transform			bossLevelColliders;
	
	public GameObject           level_3_01Front;
	public UFOTeleport          ufoTeleport;
	
	public AudioSource[]		ambientSound;
	
	public GameObject           canvas;
	public GameObject           eventSystem;
							  
	public GameObject			menuScreenGameOver;			// GameOverMenu
	public GameObject			menuScreenQuitToMainMenu;	// Pause16
	public GameObject			menuScreenGameEnded;		// Story666
	 
	public GameObject           bossCollider1;
	public GameObject           bossCollider2;
	
	public Stickman             bossBot;
	
	public HealthRegenerator bossHealthRegen;
	public GameObject[] bossItems;
	
	private bool bossLightsHidden;
	private bool playerGameOverFlag = false;

	//Garbage
	public GarbageEmitter       garbageEmitter;

	//Story Ending Flag
	bool                        endFlag = false;
	/// <summary>
	/// Set once the boss passes x 252 on screen 33; endTimer drives the one-second music fade and
	/// the five-second wait before the ending menu.
	/// </summary>
	float                        endTimer = 0;

	/// <summary>
	/// Lets Update notice any change of progress, including one made outside Update, and reopen the
	/// screen transition.
	/// </summary>
	int							oldProgress	    = 0;
	bool						progressChangedFlag = false;
	/// <summary>
	/// False while the player walks from the previous screen into the current one; the Move Level
	/// block runs only then and sets it true after spawning.
	/// </summary>
	bool						screenIsReady = true;
	
	//----------------------------------
	
	bool	playerGameOver = false;
	
	Stickman			player1 = null;
	Stickman			bot		= null;
	UpdateCamera		cam		= null;

	/// <summary>
	/// Real time of the game-mode-3 loss; the music fades over the next second and the menu waits
	/// two seconds from it.
	/// </summary>
	float	gameOverMenuTimer = 0f;
	
	//Awake() ---------------------------------------------------- Story Level Controller
	public virtual void Awake()
	{
		// CreateBot and CreateBoss read this static list, so a point not in it by spawn time is
		// ignored and the clone stays at the origin.
		SpawnPoint.collection = new SpawnPoint[0];
		
		cam = (UpdateCamera)Camera.main.GetComponent( typeof(UpdateCamera) );
		
		Globals.storyController = this;
	}
	
	//Start() ---------------------------------------------------- Story Level Controller
	public virtual void Start()
	{
		progressChangedFlag = false;
		screenIsReady		= true;

        // The static gravity value outlives the scene, and Start sets it to 0 for progress above
        // 24, so it is restored first.
        GravityStoryLevel_1.g = -9.8f;
        
		progress = 0;
		
		//Geting Player1 object -----------------------------
		foreach(Stickman man in Stickman.collection)
		{
			if(man.name.Equals("Player1")) {
				player1 = man;
				break;
			}
		}
		//---------------------------------------------------
	
		//-------------------------------------------------------------
		if(Globals.newGame)
		{
			oldProgress 		= 1;
			progress			= 1;
			
			
			cam.gameReady 		= true;
			
			progressChangedFlag	= false;
    		screenIsReady		= false;
            
            // With progress 1 and levelWidth 30, the camera travels from x 0 to x 30.
            cam.prevPoint		= new Vector2( (progress-1)*Globals.levelWidth,0 );
    		cam.nextPoint		= new Vector2( (progress  )*Globals.levelWidth,0 );
    		cam.gameReady		= false;
    		cam.camReady		= false;
			
			ambientSound[0].Play();

			BossItemsActive(false);
			bossLevelColliders.gameObject.SetActive(false);		// boss coliders yra deactivate 

		} else {
			progress = LoadProgress();
			
			oldProgress = progress;

			// Sound Loops
			if( progress < 10 ) ambientSound[0].Play();
			if( progress > 10 && progress < 14 ) ambientSound[1].Play();
			if( progress > 14 && progress < 16 ) ambientSound[2].Play();
			if( progress > 16 && progress < 24 ) ambientSound[3].Play();
			if( progress > 24 ) ambientSound[4].Play();

			// Screens 10, 14 and 16 sit between the strict ranges above, so both neighbouring
			// loops start here, the incoming one silent so Update's fade can raise it.
			if( progress == 10 )
			{
				ambientSound[0].Play();
				ambientSound[1].Play();
				ambientSound[1].volume = 0;
			}
			if( progress == 14 ) 
			{
				ambientSound[1].Play();
				ambientSound[2].Play();
				ambientSound[2].volume = 0;
			}
			
			if( progress == 16 )
			{
				ambientSound[2].Play();
				ambientSound[3].Play();
				ambientSound[3].volume = 0;
			}
			
			if( progress == 24 ) ambientSound[3].Play();

			// Reloading directly onto the boss screen swaps in the boss colliders and boss items
			// and widens the camera limit.
			if( progress == 33 )
			{
				levelColliders.gameObject.SetActive(false);
				bossLevelColliders.gameObject.SetActive(true);
				Globals.maxOrthoSize = 20;
				
				BossItemsActive(true);
				
				
			}
			else
			{
				BossItemsActive(false);
				bossLevelColliders.gameObject.SetActive(false);
			}
			
			progressChangedFlag = false;
    		screenIsReady		= false;
			
    		cam.prevPoint		= new Vector2( (progress-1)*Globals.levelWidth,0 );
    		cam.nextPoint		= new Vector2( (progress  )*Globals.levelWidth,0 );

    		cam.gameReady		= false;
    		cam.camReady		= false;
    		
    		// Places the frame at the start of screen progress: with progress 5 and width 30 the
    		// frame goes to x 120, and the player shifts right by 120 from its scene position.
    		float ofs = Globals.levelWidth;
			
			SetPositionX(levelFrame, (progress  )*Globals.levelWidth - ofs);
			SetPositionX(levelColliders, (progress  )*Globals.levelWidth - ofs);
			SetPositionX(player1.transform, player1.transform.position.x + ((progress  )*Globals.levelWidth - ofs));
			
			// Matches the 4.2 height the frame reaches while crossing screen 17 in Update.
			if(progress > 16)
			{
				SetPositionY(levelFrame, 4.2f);
				SetPositionY(levelColliders, 4.2f);
				SetPositionY(player1.transform, 4.4f);
			}
			
			
			// Past screen 24 gravity is off and the level sits at y 50; the camera is put on the
			// player directly instead of travelling there.
			if(progress > 24)
			{
				ufoTeleport.teleportFlag = true;
				
				GravityStoryLevel_1.g = 0;
				SetPositionY(levelFrame, 50);
				SetPositionY(levelColliders, 50);
				SetPositionY(player1.transform, 48.5f);
				
				
				SetPositionX(cam.transform, player1.transform.position.x);	// kamera nebeskrieja!!!!
				SetPositionY(cam.transform, player1.transform.position.y);	// kamera nebeskrieja!!!!
				
				player1.head.rigidbody2D.AddForce( new Vector2(-100,0));
			}
		}
	}
	
	//Update() --------------------------------------------------- Story Level Controller
	public virtual void Update()
	{
		if( Globals.gameMode == 3 )
		{
			// A loss is either life at 0 or the player's center passing x 251; the GameOver check
			// and the flag make the block run once.
			if( (player1.life <= 0 || player1.center.position.x > 251) && !(GameOver)GetComponent(typeof(GameOver)) && !playerGameOverFlag )
			{
				playerGameOverFlag = true;
				
				gameObject.AddComponent(typeof(GameOver));
				
				gameOverMenuTimer = Time.realtimeSinceStartup;

				if(bossBot) Destroy((AI)bossBot.GetComponent(typeof(AI)));  // boto AI turi buti isjungtas

				if(player1.center.position.x > 251) StartCoroutine(garbageEmitter.Delete()); 

			
			}
			
			// Volume falls linearly from 1 to 0 in the first second; Lerp clamps t, so it stays at
			// 0 afterward.
			if(player1.center.position.x > 252 && GetComponent(typeof(GameOver))) ambientSound[4].volume =  Mathf.Lerp(1, 0, (Time.realtimeSinceStartup - gameOverMenuTimer));
			
			// Waits for Globals.gameOver plus two seconds of real time; checking canvas.activeSelf
			// keeps it from reopening the menu.
			if( Globals.gameOver && !canvas.activeSelf && Time.realtimeSinceStartup > gameOverMenuTimer+2 )
			{
				canvas.SetActive(true);
				eventSystem.SetActive(true);
				menuScreenGameOver.SetActive(true);
			}
		}
		
		if(progress == 33 && bossBot)
		{
			// Skipped once CheckPositions has marked the player as past x 242.26.
			if (bossBot.center.position.x > 252 && endFlag == false && playerGameOver == false)
			{
				endFlag = true;
				StartCoroutine(garbageEmitter.Delete()); 
				endTimer = Time.realtimeSinceStartup;
				Destroy((PlayerControl)player1.GetComponent(typeof(PlayerControl)));
			}
			if (bossBot.center.position.x > 252 && endFlag == true) ambientSound[4].volume =  Mathf.Lerp(1, 0, (Time.realtimeSinceStartup - endTimer));
			if(endFlag == true && Time.realtimeSinceStartup > endTimer+5 && !canvas.activeSelf)
			{
				canvas.SetActive(true);
				eventSystem.SetActive(true);
				menuScreenGameEnded.SetActive(true);
				
				Sys.SaveInt("SecretLevel555",1);
			}
		}
		
		//----------------------------------
		if(oldProgress != progress)
		{
			progressChangedFlag	= true;
			oldProgress 		= progress;
		}
		
		if(progressChangedFlag == true)
		{
			screenIsReady = false;
			progressChangedFlag = false;
		}
		
		//--------------------------------
		Globals.levelLF		= frame_Lf_Top.transform.position.x;
		Globals.levelRT		= frame_Rt_Bottom.transform.position.x;
		
		Globals.levelUP		= frame_Lf_Top.transform.position.y;
		Globals.levelDN		= frame_Rt_Bottom.transform.position.y;
		
		Globals.levelWidth	= Globals.levelRT-Globals.levelLF;
		
		
		bool	isPlayerDead = false;
		bool	isBotDead    = false;
		
		//-------------------------------------------------------
		foreach(Stickman man in Stickman.collection)
		{
			if(man.type.Equals("Bot"))
			{
				isBotDead = true;
				break;
			}
		}
		
		//Check Bots and Player1 -------------------------------
		if(Stickman.collection.Length > 0)
		{
			Stickman delStick	= null;
			Vector2  medPos		= Vector2.zero;

			foreach(Stickman man in Stickman.collection)
			{
				if(man.type.Equals("Player"))
				{
					 if(man.state.Equals("Dead")) {
						 isPlayerDead = true;
					 }
				}
				
				if(man.type.Equals("Bot"))
				{	
					if(man.state.Equals("Alive")) {
						isBotDead		= false;
					} else {
						// The last removed bot's position, used for the med kit.
						medPos = new Vector2(man.center.position.x,man.center.position.y);
						man.DeleteFromCollection();
						man.Destroy();
					}
				}
			}
			
			if(isBotDead == true )
			{
				progress++;
				
				Sys.SaveInt("StoryLevel",progress);
				
				cam.prevPoint		= new Vector2( (progress-1)*Globals.levelWidth,0 );
				cam.nextPoint		= new Vector2( (progress  )*Globals.levelWidth,0 );
				
				cam.gameReady		= false;
				cam.camReady		= false;
				
				if(player1.life < 1) CreateMedKit(medPos);
				
				print("progressTEST");
			}
		}
		
		//Move Level -------------------------------------------
		
		if(!screenIsReady)
		{
			// t is the player's distance from this screen's right edge in widths. With progress 3,
			// width 30 and the player at x 75, t = 0.5, so the frame sits at 75, halfway between
			// 90 and 60, and it reaches 90 together with the player.
			SetPositionX(levelFrame, Mathf.Lerp(progress*Globals.levelWidth, (progress-1)*Globals.levelWidth, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth));
			SetPositionX(levelColliders, Mathf.Lerp(progress*Globals.levelWidth, (progress-1)*Globals.levelWidth, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth));
			
			
			if(progress == 10)
			{
				ambientSound[0].volume = Mathf.Lerp(0, 1, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth);
				ambientSound[1].volume = Mathf.Lerp(0.186f, 0, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth);
			}
			
			if( progress == 14 ) ambientSound[1].volume = Mathf.Lerp(0, 0.186f, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth);
			
			if( progress == 15 ) ambientSound[2].volume = Mathf.Lerp(0.423f, 0, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth);
			
			if( progress == 16 ) ambientSound[2].volume = Mathf.Lerp(0, 0.423f, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth);
			
			if( progress == 17 ) 
			{
				// No Abs here, so while the player is short of the right edge the frame rises from
				// 0 toward 4.2 as the player moves right.
				SetPositionY(levelFrame, Mathf.Lerp(4.2f, 0, (progress*Globals.levelWidth-player1.center.position.x)/Globals.levelWidth));
				SetPositionY(levelColliders, Mathf.Lerp(4.2f, 0, (progress*Globals.levelWidth-player1.center.position.x)/Globals.levelWidth));
				
				ambientSound[3].volume = Mathf.Lerp(1, 0, Mathf.Abs((progress*Globals.levelWidth)-player1.center.position.x)/Globals.levelWidth);
			}
			
			if(progress == 24)
			{				
				SetPositionY(levelFrame, player1.center.position.y-1);
				SetPositionY(levelColliders, player1.center.position.y-1);
			}
			
			// Screen completion: the player has crossed the right edge, and screens from 34 on
			// never complete.
			if(player1.center.position.x > progress*Globals.levelWidth && progress < 34)
			{
				SetPositionX(levelFrame, progress*Globals.levelWidth);
				SetPositionX(levelColliders, progress*Globals.levelWidth);

				if( progress == 10 ) 
				{
					ambientSound[0].Play();
					ambientSound[1].Play();
				}
				if( progress == 11 )
				{
					ambientSound[0].Stop();
					ambientSound[1].Play();
				}

				if( progress == 17 ) level_3_01Front.SetActive(false);
				

				// These screens spawn nothing; progress moves on at once and screenIsReady stays
				// false, so the next frame slides through the following screen.
				if( progress == 14 || progress == 16 || progress == 32 ) // Skip
				{
					progress++;
			
					cam.prevPoint		= new Vector2( (progress-1)*Globals.levelWidth,0 );
					cam.nextPoint		= new Vector2( (progress  )*Globals.levelWidth,0 );

					cam.gameReady		= false;
					cam.camReady		= false;

					if( progress == 15 )
					{
						ambientSound[2].Play();
						ambientSound[1].Stop();
					}
					
					if( progress == 17 )
					{
						ambientSound[3].Play();
						ambientSound[2].Stop();
					}
					
					if( progress == 33 )
					{
						levelColliders.gameObject.SetActive(false);
						bossLevelColliders.gameObject.SetActive(true);
						BossItemsActive(true);
					}
				}
				else if( progress != 24 )
				{
					if(progress == 33)
					{
						bossBot = CreateBoss(progress);
						Globals.maxOrthoSize = 20;

						// Levels LF, RT and width are recomputed from the corners each frame, so
						// moving this corner changes Globals.levelWidth from the next Update on.
						SetPositionX(frame_Rt_Bottom.transform, 242.036f);
						bossCollider1.SetActive(true);
						print("Boss Created");
					}
					else CreateBot(progress);
					
					cam.gameReady = true;
					screenIsReady = true;
				}
				else
				{
					cam.gameReady = true;
					screenIsReady = true;
				}
			}	
		}
	}

	//CheckPositions() ------------------------------------- Story Level Controller
	public virtual void CheckPositions()
	{

		// Once either fighter passes x 242.26, UpdateCamera is replaced by UpdateCameraStoryEnd.
		// The check that UpdateCamera still exists keeps the swap from repeating. The local cam
		// inside refers to the new ending camera, not the field.
		if(player1 && bossBot)
		{
			if(player1.center.position.x > 242.26f || bossBot.center.position.x > 242.26f )
			{
				garbageEmitter.objectInCamera = true;
				
				if( (UpdateCamera)Camera.main.GetComponent( typeof(UpdateCamera) ) ) {
					
					// Boss health regeneration stops and the boss AI is unpaused for the ending.
					bossHealthRegen.isActive = false;
					((AI)bossBot.GetComponent(typeof(AI))).paused = false;
					Destroy((UpdateCamera)Camera.main.GetComponent( typeof(UpdateCamera) ));
			
					UpdateCameraStoryEnd cam = (UpdateCameraStoryEnd)Camera.main.gameObject.AddComponent(typeof(UpdateCameraStoryEnd));
					
					cam.targetsArr = new UnityScript.Lang.Array();
					
					if( player1.center.position.x > 242.26f ) {
						cam.targetsArr.Push(player1);
						playerGameOver = true;
					}
					
					// Drag is cleared and handed to BossBotMaxDrag's own flag for the boss.
					if( bossBot.center.position.x > 242.26f )  {
						cam.targetsArr.Push(bossBot);
				
						((BossBotMaxDrag)bossBot.GetComponent(typeof(BossBotMaxDrag))).SetDrag(0);
						((BossBotMaxDrag)bossBot.GetComponent(typeof(BossBotMaxDrag))).dragFlag = true;
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Requires every entry of bossItems to be non-null.
	/// </summary>
	public virtual void BossItemsActive(bool state)
	{
		foreach(GameObject obj in bossItems)
		{
			obj.SetActive(state);
		}
	}
	
	
	
	//CreateEnemies() -------------------------------------- Story Level Controller
	public virtual void CreateEnemies(int progress)
	{
		// Every case calls CreateBot with the same argument; only the printed text differs.
		switch(progress)
		{
			case 6:
			
				print("progress : "+progress);
				CreateBot(progress);
				break;
				
			case 7:
			
				print("progress : "+progress);
				CreateBot(progress);
				break;
					
			default: 
				print("Default  :  progress : "+progress);
				CreateBot(progress);
				break;
		}
	}
	
	public virtual Stickman CreateBot(int progressId)
	{
		// Names the clone after the running bot count, so the first bot is Bot1; the name is also
		// used below to find its children.
		string name  = "Bot"+(Stickman.botCount+1);
		
		GameObject clone = (GameObject) GameObject.Instantiate(Globals.data.stickman, new Vector3(0,0,0), Quaternion.identity );
		clone.name = name;
		
		clone.AddComponent(typeof(AI));
		clone.AddComponent(typeof(SpawnEffect));
		
		// Uses the spawn point whose id equals the progress field and is not in use; if several
		// match, the last one wins.
		foreach(SpawnPoint point in SpawnPoint.collection)
		{
			if(point.id == progress && !point.inUse)
			{
				SetPositionX(clone.transform, point.transform.position.x);
				SetPositionY(clone.transform, point.transform.position.y);
			}
		}

		Sys.ChangeLayer(clone.transform,8);
		
		Stickman stickClone				= (Stickman) clone.GetComponent(typeof(Stickman));
			
		stickClone.life					= 1.0f;

		// Requires the prefab to have children named Head and Center, looked up through the
		// clone's unique name.
		stickClone.head					= GameObject.Find(clone.name+"/Head");
		stickClone.center				= GameObject.Find(clone.name+"/Center").transform;
		stickClone.root					= stickClone.head.transform.root;
		stickClone.type					= "Bot";

		stickClone.AddShadow();

		Stickman.botCount++;


		StickmanColor color = (StickmanColor)clone.GetComponent(typeof(StickmanColor));
		color.ChangeColor(stickClone.root, new Color(0.749f,0.918f,1));
		
		return stickClone;
	}
	
	public virtual void CreateMedKit(Vector2 pos)
	{
		GameObject.Instantiate(Globals.data.medkit, new Vector3(pos.x,pos.y,0), Quaternion.identity );
	}
	
	/// <summary>
	/// Follows CreateBot but uses stickmanExo and type "Boss" and sets no head or center. It also
	/// creates the health regenerator stored in bossHealthRegen, which CheckPositions later
	/// switches off.
	/// </summary>
	public virtual Stickman CreateBoss(int progressId)
	{
		string name  = "Boss"+(Stickman.botCount+1);

		GameObject clone = (GameObject) GameObject.Instantiate(Globals.data.stickmanExo, new Vector3(0,0,0), Quaternion.identity );
		clone.name = name;



		clone.AddComponent(typeof(AI));
		clone.AddComponent(typeof(SpawnEffect));
		
		foreach(SpawnPoint point in SpawnPoint.collection)
		{
			if(point.id == progress && !point.inUse)
			{
				SetPositionX(clone.transform, point.transform.position.x);
				SetPositionY(clone.transform, point.transform.position.y);
			}
		}
		

		Sys.ChangeLayer(clone.transform,8);
		
		Stickman stickClone				= (Stickman) clone.GetComponent(typeof(Stickman));
			
		stickClone.life					= 1.0f;

		stickClone.type					= "Boss";

		stickClone.AddShadow();

		Stickman.botCount++;
		
		// Placed at the boss's position after the spawn point has moved it.
		bossHealthRegen = (HealthRegenerator)((GameObject)GameObject.Instantiate(Globals.data.healthRegenerator, clone.transform.position, Quaternion.identity)).GetComponent(typeof(HealthRegenerator));
		bossHealthRegen.stickman = stickClone;
		bossHealthRegen.isActive = true;
		
		return stickClone;
	}

	//SaveProgress() --------------------------------------- Story Level Controller 
	public virtual void SaveProgress()
	{
		
	}

	//LoadProgress() --------------------------------------- Story Level Controller 
	public virtual int LoadProgress()
	{
		return Sys.LoadInt("StoryLevel");
	}
	
	//Main() ----------------------------------------------- Story Level Controller 
	public virtual void Main(){}

	//Position helpers ------------------------------------- Story Level Controller 
	private static void SetPositionX(Transform target, float x)
	{
		// Transform.position returns a struct copy, so the changed vector is assigned back.
		Vector3 pos = target.position;
		pos.x = x;
		target.position = pos;
	}

	private static void SetPositionY(Transform target, float y)
	{
		Vector3 pos = target.position;
		pos.y = y;
		target.position = pos;
	}
}
