/*
 * Holds the static state that the other scripts read: the active persona (0 neutral, 1 or 2), the
 * current map and level, and the input lock. LoadLevel stops the music, locks input, resets the
 * persona to 0, loads the map and sends Morph to every map child. Update counts down the neutral
 * intro and then switches persona, as the persona buttons also do, which starts a fade to black.
 * When the screen is fully black, OnGUI sends Morph again, rethemes the map, changes the music and
 * fades back, and it unlocks input once the fade-in ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMaster : MonoBehaviour
{
	public static int ActivePlayer = 0;
	public static Map	CurrentMap = null;
	public static int 	CurrentLevel = 0;
	private static bool inputLocked = true;
	private static float timeOfNormal = 2.0f;
	private static float timerOfNormal = 2.0f;
	/// <summary>
	/// Keeps input locked after a level's first fade-in while the neutral intro is still running;
	/// it is cleared when the intro timer switches to persona 1.
	/// </summary>
	private static bool mapStartLock = true;

	public Texture2D fadeTexture;
	
	public Texture2D LeftOn;
	public Texture2D LeftOff;
	public Texture2D RightOn;
	public Texture2D RightOff;

	private int renderActivePlayer = 0;
	private float hudPositionTimer = 1.0f;

	public AudioClip Happy_bg;
	public AudioClip Crazy_bg;
	
	private float fadeSpeed = 1.0f;
	private float alpha = 1.0f;
	private int fadeDir = -1;
	private bool renderReload = false;
	public static bool isPause = false;

	public static bool GetInputLocked()
	{
		return inputLocked;
	}

	void Start()
	{
		// The map must be found before LoadLevel runs, because LoadLevel calls CurrentMap.Load.
		CurrentMap = (Map)FindObjectOfType(typeof(Map));
		LoadLevel (0);
		ActivePlayer = 0;
	}

	public static void LoadLevel(int level)
	{
		AudioSource audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
		audioSource.Stop();

		inputLocked = true;
		timerOfNormal = timeOfNormal;
		mapStartLock = true;

		ActivePlayer = 0;
		CurrentLevel = level;
		CurrentMap.Load(level);
		ReloadLevel();

		CurrentMap.ChangeTheme();
	}

	public static void ReloadLevel()
	{
		List<GameObject> allObjects = new List<GameObject>();
		// Children are collected first, from last to first, because each Morph parents a new
		// object under the map; walking the live child list would shift indices and reach the
		// fresh replacements.
		for(int i = CurrentMap.transform.childCount ; i > 0 ; i--)
		{
			allObjects.Add(CurrentMap.transform.GetChild(i-1).gameObject);
		}

		foreach(GameObject child in allObjects)
		{
			child.SendMessage("Morph", SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void NextLevel()
	{
		LoadLevel(CurrentLevel+1);
	}

	private void RestartLevel()
	{
		LoadLevel(CurrentLevel);
	}

	void Update()
	{
		if(isPause && Input.GetKey(KeyCode.Escape))
			Application.Quit();
		if(Input.GetButtonDown("Pause"))
		{
			isPause = !isPause;
		}
		if(isPause)
			return;

		// The neutral intro lasts timeOfNormal seconds, 2 by default, and counts down only while
		// the persona is 0.
		if(timerOfNormal > 0.0f && ActivePlayer == 0)
		{
			timerOfNormal -= Time.deltaTime;
			if(timerOfNormal <= 0.0f)
			{
				timerOfNormal = 0.0f;
				ActivePlayer = 1;
				renderReload = true;
				fadeDir = +1;
				inputLocked = true;
				mapStartLock = false;
			}
		}

		if(!GetInputLocked())
		{
			// GetButton is true on every frame a key is held; the ActivePlayer check and the lock
			// set with it make a held key switch only once.
			if(Input.GetButton("ChangePlayer1"))
			{
				if(ActivePlayer != 1)
				{
					ActivePlayer = 1;
					renderReload = true;
					fadeDir = +1;
					inputLocked = true;
				}
			}

			if(Input.GetButton("ChangePlayer2"))
			{
				if(ActivePlayer != 2)
				{
					ActivePlayer = 2;
					renderReload = true;
					fadeDir = +1;
					inputLocked = true;
				}
			}

			if(Input.GetButton("Restart"))
			{
				RestartLevel();
			}
		}
	}

	void OnGUI()
	{
		// OnGUI runs for several GUI events a frame; the fade and the HUD advance only at the repaint.
		if(Event.current.type != EventType.Repaint)
			return;
		// At fadeSpeed 1 a full fade takes about one second; alpha starts at 1 with fadeDir -1, so
		// each scene opens by fading in.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		GUI.color = new Color(1,1,1, 1); 	

		if(hudPositionTimer > 0.0f)
		{
			hudPositionTimer -= Time.deltaTime;	
			if(hudPositionTimer < 0.0f)
				hudPositionTimer = 0.0f;	
		}

		float percentage = 1.0f - hudPositionTimer;
		// A load or restart puts ActivePlayer back to 0, so the HUD shows the neutral state again.
		if(ActivePlayer == 0)
			renderActivePlayer = 0;

		if(renderActivePlayer == 1)
		{

			// Slides the portrait from the screen centre to the bottom-left corner; at 1920 by
			// 1080 it starts at (768, 135) and ends at (0, 810), with a size of 384 by 270.
			Vector3 portraitPosition=Vector3.Lerp(new Vector3(Screen.width/2 -  Screen.width/5/2 ,Screen.height/2 -  Screen.height*0.75f/2.0f,0), new Vector3(0,Screen.height*0.75f,0), percentage); 

			GUI.DrawTexture(new Rect(portraitPosition.x,portraitPosition.y ,  Screen.width/5 ,  Screen.height*0.25f), LeftOn);
			GUI.DrawTexture(new Rect(Screen.width*0.8f,Screen.height*0.75f, Screen.width/5 ,  Screen.height*0.25f), RightOff);
		}
		else if(renderActivePlayer == 2)
		{
			Vector3 portraitPosition=Vector3.Lerp(new Vector3(Screen.width/2 -  Screen.width/5/2 ,Screen.height/2 -  Screen.height*0.75f/2.0f,0), new Vector3(Screen.width*0.8f,Screen.height*0.75f,0), percentage); 

			GUI.DrawTexture(new Rect(0,Screen.height*0.75f, Screen.width/5 ,  Screen.height*0.25f), LeftOff);
			GUI.DrawTexture(new Rect(portraitPosition.x,portraitPosition.y ,  Screen.width/5 ,  Screen.height*0.25f), RightOn);
		}
		else
		{
			GUI.DrawTexture(new Rect(0,Screen.height*0.75f, Screen.width/5 ,  Screen.height*0.25f), LeftOff);
			GUI.DrawTexture(new Rect(Screen.width*0.8f,Screen.height*0.75f, Screen.width/5 ,  Screen.height*0.25f), RightOff);
		}
		GUI.color = new Color(0,0,0, alpha); 
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeTexture);
		
		// The exact comparison holds because Clamp01 returns exactly 1; the rebuild runs while the
		// screen is fully black, so the swapped objects only appear as it fades back.
		if(alpha == 1.0f && renderReload)
		{
			hudPositionTimer = 1.0f;
			renderReload = false;
			ReloadLevel();
			CurrentMap.ChangeTheme();
		
			if(ActivePlayer == 1)
			{
				renderActivePlayer  = 1;
				AudioSource audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
				audioSource.Stop();
				audioSource.clip = Happy_bg;
				audioSource.Play();
			}
			else if(ActivePlayer == 2)
			{
				renderActivePlayer  = 2;
				AudioSource audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
				audioSource.Stop();
				audioSource.clip = Crazy_bg;
				audioSource.Play();
			}
			else
			{ 
				renderActivePlayer  = 0;
				AudioSource audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
				audioSource.Stop();
			}
			fadeDir = -1;
		}
		// Input unlocks only after the fade-in has finished and the intro is over.
		if(alpha == 0.0f && !mapStartLock)
		{
			inputLocked = false;
		}
	}
}
