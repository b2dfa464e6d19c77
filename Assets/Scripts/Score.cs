/*
 * Holds the shared game state (score, time, balls left, pause and game-over flags) in static
 * fields and drives the HUD and popups. Update toggles pause on Escape and sets Time.timeScale
 * from the pause flag. It ends a PlayMode round when the countdown runs out, or an ArcadeMode
 * round when balls run out, and afterwards saves a new best score per mode. OnGUI draws, in
 * 1280x800 design units, either the game-over popup, the pause popup or the in-play HUD, with
 * buttons for menu, restart, resume and pause.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Score : MonoBehaviour {

	/// <summary>
	/// These are static, so other scripts such as ThroughHoop and Powerbar read and change them
	/// directly. Their values outlive a level load, which is why restart sets score back to 0.
	/// </summary>
	[System.NonSerialized]
	public static int ballsLeft;
	
	[System.NonSerialized]
	public static int remainingTime ;
	
	[System.NonSerialized]
	public static int score;

	[System.NonSerialized]
	public static int lastScore;
	
	public GUIStyle labelStyle ;
	public GUIStyle labelLargeStyle ;
	
	public GUIStyle emptyStyle;
	
	
	private float native_width ;
	private float native_height ;
	
	private Texture scoreTex;
	private Texture lastScoreTex;
	private Texture ballsLeftTex;
	private Texture timeLeftTex;
	
	private Texture popBgTex;
	
	private Texture btnResume, btnPause, btnBack, btnPlayPause;
	private Texture onBtnTex,offBtnTex,onOffTex;
	
	public Rect boxWindow ;
	
	/// <summary>
	/// Length of a PlayMode round in seconds.
	/// </summary>
	public int totalTime = 5 ;
	
	public void Awake()
	{
	
		}
	public void Start()
	{
		//Native Resolution
		native_width = 1280;
		native_height = 800;
		remainingTime = totalTime ;
		isGameOver = false;
		boxWindow = new Rect(150,200,native_width-350,native_height-300);
		
		//LOAD TEXTURES from Resources
		scoreTex = (Texture)Resources.Load ("btnScore", typeof(Texture)) ;
		lastScoreTex = (Texture)Resources.Load ("btnLastScore", typeof(Texture)) ;
		ballsLeftTex = (Texture)Resources.Load ("btnBallsLeft", typeof(Texture)) ;
		timeLeftTex = (Texture)Resources.Load ("btnTimeLeft", typeof(Texture)) ;
		popBgTex = (Texture)Resources.Load("popupGameOver",typeof(Texture));
		
		btnResume = (Texture)Resources.Load("resume", typeof(Texture));
		btnPause = (Texture)Resources.Load("pause", typeof(Texture));
		onBtnTex = (Texture)Resources.Load("on",typeof(Texture));
		offBtnTex = (Texture)Resources.Load("off",typeof(Texture));
		btnBack = (Texture)Resources.Load("backButton", typeof(Texture));
		
		
		//Set SetBtn to Pause Button		
		btnPlayPause = btnPause;
		isGamePaused = false;

		// An unset Sound preference reads as empty, so it defaults to ON before the toggle texture
		// is chosen.
		if(PlayerPrefs.GetString("Sound").Equals(string.Empty))
			PlayerPrefs.SetString("Sound","ON");
		
		if (PlayerPrefs.GetString("Sound").Equals("ON"))
            onOffTex = onBtnTex;
        else
            onOffTex = offBtnTex;
		isScoreSet = false;
	}
	
	public void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape))
		{
			// Resuming through Escape also restores the game-over popup image and sends
			// MusicSettings to the Court object.
			isGamePaused = !isGamePaused;
			if(isGamePaused)
				popBgTex = (Texture)Resources.Load("popupPause",typeof(Texture));
			else
			{
				GameObject.FindWithTag("Court").SendMessage("MusicSettings");
				popBgTex = (Texture)Resources.Load("popupGameOver",typeof(Texture));
			}
		}
				
		
		// This is set on every frame, so any path that clears isGamePaused restarts time on the
		// next Update.
		if (isGamePaused)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
		//YOUMI ADS SHOWING
		if (!isGameOver)
		{
			if (Application.loadedLevelName.Equals("PlayMode"))
			{
				
				// This is checked before the countdown is refreshed, so game over comes one frame
				// after the count reaches 0. With totalTime 5, 4.3 s elapsed truncates to 0
				// remaining.
				if (remainingTime < 1)
				{
					isGameOver = true;
					WapsUnitySDK.initYoumi();
				}
				remainingTime = (int)(totalTime - Time.timeSinceLevelLoad);
			}
			else if (Application.loadedLevelName.Equals("ArcadeMode"))
			{
				if (ballsLeft < 1)
				{
					isGameOver = true;
					WapsUnitySDK.initYoumi();
				}
			}
		}
		//BEST SCORE STORAGE
		else
		{
			// This runs on every game-over frame. PlayerPrefs.GetInt gives 0 for a missing key, so
			// the first positive score becomes the best. Any level other than PlayMode writes to
			// the arcade key.
			ballsLeft = 0;
			if (Application.loadedLevelName.Equals("PlayMode"))
			{
				  
				if( score > PlayerPrefs.GetInt(PLAY_BEST_SCORE) )
					PlayerPrefs.SetInt(PLAY_BEST_SCORE,score);
			}
			else 
			{
			
				if( score > PlayerPrefs.GetInt(ARCADE_BEST_SCORE) )
					PlayerPrefs.SetInt(ARCADE_BEST_SCORE,score);
			
			}
			
		}
	}
	
	[System.NonSerialized]
	public static bool isGameOver;
	
	[System.NonSerialized]
	public static bool isGamePaused;
	
	[System.NonSerialized]
	public static string PLAY_BEST_SCORE = "PlayBestScore";
	
	[System.NonSerialized]
	public static string ARCADE_BEST_SCORE = "ArcadeBestScore";
	
	private int currentScore;
	private bool isScoreSet;
	public void OnGUI()
	{
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS( new Vector3(0,0,0), Quaternion.identity, new Vector3(rx,ry,1));
	
		
	
		if (isGameOver)		//Game Over Pop Screen 
		{
		
			// The score shown is frozen on the first game-over frame, so later changes to score do
			// not alter it.
			if(!isScoreSet)
			{
				currentScore = score;
				isScoreSet = true;				
			}
			// The popup is centred in design units: a 600 px wide texture sits at x 340.
			GUI.DrawTexture(new Rect((native_width - popBgTex.width)/2,(native_height - popBgTex.height)/2,popBgTex.width,popBgTex.height),popBgTex);
			GUI.Label(new Rect(730,330,200,60), "" + currentScore ,labelLargeStyle);
			
			if (Application.loadedLevelName.Equals("PlayMode"))
				GUI.Label(new Rect(730,395,200,60), "" + PlayerPrefs.GetInt(PLAY_BEST_SCORE) ,labelLargeStyle);
			else
				GUI.Label(new Rect(730,395,200,60), "" + PlayerPrefs.GetInt(ARCADE_BEST_SCORE) ,labelLargeStyle);
			
			if(GUI.Button(new Rect(330,500,210,70),string.Empty,emptyStyle))
			{
				Application.LoadLevel("Main Menu");
			}
			
			// Restart clears the static score before reloading the same level; otherwise the score
			// would carry over.
			if(GUI.Button(new Rect(730,500,210,70),string.Empty,emptyStyle))
			{
				score = 0;
				Application.LoadLevel(Application.loadedLevelName);
				Debug.Log("Restart Called");
			}
		}
		else if (isGamePaused)
		{
			GUI.DrawTexture(new Rect((native_width - popBgTex.width)/2,(native_height - popBgTex.height)/2,popBgTex.width,popBgTex.height),popBgTex);
			GUI.Label(new Rect(730,340,200,60), "" + score ,labelLargeStyle);
			
			if (Application.loadedLevelName.Equals("PlayMode"))
				GUI.Label(new Rect(730,400,200,60), "" + PlayerPrefs.GetInt(PLAY_BEST_SCORE) ,labelLargeStyle);
			else
				GUI.Label(new Rect(730,400,200,60), "" + PlayerPrefs.GetInt(ARCADE_BEST_SCORE) ,labelLargeStyle);
		
			if(GUI.Button(new Rect(330,500,210,70),string.Empty,emptyStyle))
			{
				Application.LoadLevel("Main Menu");
			}
			
			// On resume, Update sets timeScale back to 1 on its next run. The popup image is reset
			// so that a later game over shows the game-over image.
			if(GUI.Button(new Rect(730,500,210,70),string.Empty,emptyStyle))
			{
				isGamePaused = false;
				WapsUnitySDK.removeBannerAdAction();
				GameObject.FindWithTag("Court").SendMessage("MusicSettings");
				popBgTex = (Texture)Resources.Load("popupGameOver",typeof(Texture));
			}
		}
		else
		{
	
			// HUD positions come from the score texture's size; a 200 px wide texture puts the
			// left column at x 40 and the right one at 1040.
			GUI.DrawTexture(new Rect(scoreTex.width*0.2f,10,scoreTex.width,scoreTex.height),scoreTex);
			GUI.Label(new Rect(scoreTex.width*0.2f,60,scoreTex.width,scoreTex.height), "" + score ,labelStyle);
			
			GUI.DrawTexture(new Rect(scoreTex.width*0.2f,100,scoreTex.width,scoreTex.height),lastScoreTex);
			
			if (Application.loadedLevelName.Equals("PlayMode"))
			{
				GUI.DrawTexture(new Rect(native_width - scoreTex.width*1.2f,10,scoreTex.width,scoreTex.height),timeLeftTex);
				GUI.Label(new Rect(native_width - scoreTex.width * 1.2f,60,scoreTex.width,scoreTex.height), "" + remainingTime.ToString() ,labelStyle);
				
				GUI.Label(new Rect(scoreTex.width*0.2f,150,scoreTex.width,scoreTex.height), "" + PlayerPrefs.GetInt(PLAY_BEST_SCORE) ,labelStyle);
			}
			else
			if(Application.loadedLevelName.Equals("ArcadeMode"))
			{
				GUI.Label(new Rect(scoreTex.width*0.2f,150,scoreTex.width,scoreTex.height), "" + PlayerPrefs.GetInt(ARCADE_BEST_SCORE) ,labelStyle);
				GUI.DrawTexture(new Rect(native_width - scoreTex.width*1.2f,10,scoreTex.width,scoreTex.height),ballsLeftTex);
				GUI.Label(new Rect(native_width - scoreTex.width * 1.2f,60,scoreTex.width,scoreTex.height), "" + ballsLeft.ToString() ,labelStyle);
			}
			
			//PLAY PAUSE BUTTON
			if (GUI.Button(new Rect(native_width - 96,native_height -96 ,80,80), btnPause,emptyStyle))
			{
				
				// Pausing takes effect on the next Update, which sets timeScale to 0 until resume
				// or Escape.
				isGamePaused = true;
				WapsUnitySDK.bannerAdShowAction();
				print("Game Paused");
				popBgTex = (Texture)Resources.Load("popupPause",typeof(Texture));
			}
			
			if(GUI.Button(new Rect(16,native_height - 96,80,80),btnBack,emptyStyle))
			{
				Application.LoadLevel("Main Menu");	
			}
		}
	}
	
	/// <summary>
	/// Waits 0.5 s of scaled time, so it stalls while timeScale is 0, then clears the shared score.
	/// </summary>
	private IEnumerator SetScoreToZero()
	{
		yield return new WaitForSeconds(.5f);
   		score = 0;
	}
}
