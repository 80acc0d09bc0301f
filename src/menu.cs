/*
 * Runs the main menu. Start fills in missing PlayerPrefs defaults and reads how many levels are
 * unlocked. OnGUI draws the menu buttons, and after Start is pressed it slides in a grid of level
 * buttons that can be scrolled vertically. Update turns touch drags, swipes and the arrow buttons
 * into a scroll offset, grupRectY, and a per-frame velocity, coff. OnGUI draws the grid at that
 * offset and accepts level clicks only when coff is 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menu : MonoBehaviour
{
    public int levelColl;
    /// <summary>
    /// Stays 1 on a first run, which unlocks only level 1.
    /// </summary>
    private int levelComplit = 1;
    public GUISkin mySkin;
    public GUISkin mySkin2;
    public GUISkin mySkin3;
    public GUISkin mySkin4;
    public GUISkin mySkin5;
	public Texture icon;
	
	// Управление порядком вывода кнопок через тач по тексту
	public int grupRectX;
	/// <summary>
	/// Vertical offset of the level grid, kept between -500 and 0 by Update.
	/// </summary>
	public int grupRectY;
	public Vector2 beginTouch;
	public float moveTime;
	/// <summary>
	/// Scroll speed in units per frame: positive moves toward -500, negative toward 0, and 0 means
	/// at rest.
	/// </summary>
	public float coff;
    
	private Vector2 scale = new Vector2(1, 1);
    private Vector2 pivotPoint;
    public float wScale;
    public float hScale;
	
	public bool choiseLvl;
    public int test = 500;
	void Awake()
	{
		 // If more than one music or "mobClix" object exists, one of them is destroyed, so the
		 // menu does not add another copy.
		 GameObject[] musicObjects = GameObject.FindGameObjectsWithTag("soundtrec1");
        int audioNum = musicObjects.Length;
        if (audioNum > 1) Destroy(musicObjects[0]);
		
		GameObject[] mobClixObjects = GameObject.FindGameObjectsWithTag("mobClix");
        int mobClixNum = mobClixObjects.Length;
        if (mobClixNum > 1) Destroy(mobClixObjects[0]);
	}
	
	public bool moveDown;
	public bool moveUp;
	public int episode = 1;
	public bool strelkaDown;
	public bool strelkaUp;
	// Use this for initialization
    void Start ()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		episode = 1;
		moveDown =false;
		moveUp = false;
		choiseLvl = false;
		// Creates default settings only on a first run and leaves saved values alone.
		if(!PlayerPrefs.HasKey("soundOn"))
			PlayerPrefs.SetInt("soundOn", 1 );
		
		if(!PlayerPrefs.HasKey("musicOn"))
			PlayerPrefs.SetInt("musicOn", 1 );
		
		if(!PlayerPrefs.HasKey("levelComplCount")) 
            PlayerPrefs.SetInt("levelComplCount", 1 );
        else
            levelComplit = PlayerPrefs.GetInt("levelComplCount");
		if(!PlayerPrefs.HasKey("bollTexture"))
			PlayerPrefs.SetInt("bollTexture", 0 );
			if(!PlayerPrefs.HasKey("allPoint"))
			PlayerPrefs.SetInt("allPoint", 0);
			// Puts the level grid off to the left; OnGUI slides it in.
			grupRectX = -800;
        // Number of scenes in the build. The grid is drawn only when this is not 0.
        levelColl = Application.levelCount;
        float wWidth = Screen.width;
        float wHeight = Screen.height;
        wScale = wWidth / 800;
        hScale = wHeight / 480;
        scale = new Vector2( wScale, hScale);
    }
	
    void OnGUI()
    {
		  pivotPoint = new Vector2(0, 0);
		  GUIUtility.ScaleAroundPivot(scale, pivotPoint);
		// The total of the per-level bests, shown only once it is above 0.
		int point = PlayerPrefs.GetInt("allPoint");
		GUI.skin = mySkin3;
			if(point>0)
		GUI.Label(new Rect (570, 120, 400, 60), new GUIContent("Score: "+point, icon));
		
		
        GUI.skin = mySkin2;
		// A slightly larger box in another skin is drawn under each button as its backing.
		GUI.Box(new Rect (562, 208, 154, 54),"Start");
		GUI.skin = mySkin4;
		// The else belongs to the inner if. The first press opens the level grid; a later press,
		// once dontdestroy.onMenu is true, loads the furthest unlocked level.
		if (GUI.Button(new Rect (562, 208, 150, 50),"Start")) 
			if(!dontdestroy.onMenu)
			{
				audio.Play();
				dontdestroy.onMenu = true;
				choiseLvl = true;
			}
		else
			if(dontdestroy.onMenu)
			{
				audio.Play();
				Application.LoadLevel(PlayerPrefs.GetInt("levelComplCount"));
			}
		GUI.skin = mySkin2;
		GUI.Box(new Rect (562, 258, 174, 54), "Settings");
		GUI.skin = mySkin4;
			if (GUI.Button(new Rect (562, 258, 170, 50), "Settings")) 
			{
				audio.Play();
				Application.LoadLevel("custom");
			}
			GUI.skin = mySkin2;
				GUI.Box(new Rect (562, 308, 154, 54),"Help");
				GUI.skin = mySkin4;
				
				if (GUI.Button(new Rect (562, 308, 150, 50), "Help")) 
				{
					audio.Play();
					Application.LoadLevel("help");
				}
					GUI.skin = mySkin2;
					GUI.Box(new Rect (562, 358, 154, 54), "Exit");
					GUI.skin = mySkin4;
					if (GUI.Button(new Rect (562, 358, 150, 50),"Exit")) 
					{
						audio.Play();
						Application.Quit();
					}
        if (dontdestroy.onMenu){
			
		GUI.skin = mySkin;	
			
		int cell = 1; 
		
		// Slides 40 per call: -800, -760 ... -160, -120, then it is set to -130 on the next call.
		if (grupRectX< -130)
		grupRectX += 40;
		else
			grupRectX = -130;
				GUI.BeginGroup( new Rect ( grupRectX, 0, 800, 480 ) );
				// The inner group is 960 tall and is shifted by grupRectY, so scrolling moves the
				// rows behind the 480-high view.
				GUI.BeginGroup( new Rect ( 0, grupRectY, 800, 960 ) );
				
				Rect wind = new Rect();
                for (int i = 1; i < 41; i++)
                {
					if(levelColl != 0)
					{
						if(i == 1)
						{
							GUI.skin = mySkin2;
							GUI.Box(new Rect (200, 0, 204,74), "Episode 1");
							GUI.skin = mySkin4;
							GUI.Box(new Rect (200, 0, 200, 70), "Episode 1");
							GUI.skin = mySkin;
						}
					
						// The grid has five buttons per row and rows 100 apart. cell goes back to
						// 1 at the start of each row, and x = cell*90+90 gives 180 to 540. For
						// example, i = 7 is the second button of the second row, at x 270 and y
						// 160.
						if(i<=5)
							wind = new Rect (cell*90+90, 60, 80, 80);
						if(i==6)
							cell =1 ;
						if(i>5 && i < 11)
							wind = new Rect (cell*90+90, 160, 80, 80);
						if(i==11)
							cell =1 ;
						if(i>10 && i < 16)
							wind = new Rect (cell*90+90, 260, 80, 80);
						if(i==16)
							cell =1 ;
						if(i>15 && i < 21)
							wind = new Rect (cell*90+90, 360, 80, 80);
					if(i==21)
						{
							GUI.skin = mySkin2;
							GUI.Box(new Rect (200, 500, 204,74), "Episode 2");
							GUI.skin = mySkin4;
							GUI.Box(new Rect (200, 500, 200, 70), "Episode 2");
							GUI.skin = mySkin;
						}
						if(i==21)
							cell =1 ;	
						if(i>20 && i < 26)
							wind = new Rect (cell*90+90, 560, 80, 80);
						if(i==26)
							cell =1 ;
						
						if(i>25 && i < 31)
							wind = new Rect (cell*90+90, 660, 80, 80);
						if(i==31)
							cell =1 ;
						
						if(i>30 && i < 36)
							wind = new Rect (cell*90+90, 760, 80, 80);
						if(i==36)
							cell =1 ;
						
						if(i>35 && i < 41)
							wind = new Rect (cell*90+90, 860, 80, 80);
						if(i==41)
						{
							GUI.skin = mySkin2;
							GUI.Box(new Rect (200, 1000, 204,74), "Episode 3");
							GUI.skin = mySkin4;
							GUI.Box(new Rect (200, 1000, 200, 70), "Episode 3");
							GUI.skin = mySkin;
						}
						if(i==41)
							cell =1 ;	
						
						if(i>40 && i < 46)
							wind = new Rect (cell*90+90, 1060, 80, 80);
						if(i==46)
							cell =1 ;
						
						if(i>45 && i < 51)
							wind = new Rect (cell*90+90, 1160, 80, 80);
						if(i==51)
							cell =1 ;
						
						if(i>50 && i < 56)
							wind = new Rect (cell*90+90, 1260, 80, 80);
						if(i==56)
							cell =1 ;
						
						if(i>55 && i < 61)
							wind = new Rect (cell*90+90, 1360, 80, 80);
                   		// Only levels up to the saved unlock count are buttons; the rest are empty
                   		// boxes.
                   		if (levelComplit >= i)
                   		{
							// Requiring coff == 0 stops a swipe that ends over a button from
							// opening a level. The load waits 2 seconds, so the click sound can
							// play.
							if (GUI.Button(wind, ""+i) && coff == 0) 
							{
								audio.Play();
								StartCoroutine(lvlLoad(i));
							}
							// Shows the stored best score on the button.
							if(PlayerPrefs.HasKey("levelStar" + i ))
							GUI.Label(wind, new GUIContent("  "+PlayerPrefs.GetInt("levelStar"+i)));
						 }
						else
						{
							GUI.Box(wind, "");
						}
						cell += 1;
					}
                }
				GUI.skin =	mySkin3;
					// The arrow buttons sit inside the scrolled group and only set flags that
					// Update turns into a scroll.
					if (GUI.Button(new Rect (130, 430, 60, 50), " "))
					{
						audio.Play();
						strelkaDown = true;
					}
				GUI.skin =	mySkin5;
					if (GUI.Button(new Rect (130, 500, 60, 50), " ")) 
					{
						audio.Play();
						strelkaUp = true;
					}
               	GUI.EndGroup();	
				GUI.EndGroup();
        }

    }
	
	public IEnumerator lvlLoad(int lvl)
	{   
		yield return new WaitForSeconds(2);
		Application.LoadLevel(lvl);
	}
    // Update is called once per frame
    void Update ()
    {
		// Escape, which is also the Android back key, quits only from the menu scene.
		if( Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "menu")
		{		
			Application.Quit();
		}
		if(PlayerPrefs.GetInt("musicOn") > 0)
            GameObject.Find("soundtrec1").audio.volume = 0.5f;
        else
            GameObject.Find("soundtrec1").audio.volume = 0;
		if (Input.touchCount > 0) 
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				beginTouch = Input.GetTouch(0).position;
				moveTime = Time.time;
				coff = 0;
			}
			 	if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					// Touch y grows upward. A drag more than 20 units down moves the grid 30
					// toward 0 and resets beginTouch, so every further 20 or more gives another
					// step. It also sets moveUp.
					if(!(beginTouch.y-Input.GetTouch(0).position.y<=20))
						if(!(Input.GetTouch(0).position.y>=beginTouch.y))
							 {
									moveTime = Time.time;
									if(!(beginTouch.y<=Input.GetTouch(0).position.y)  && grupRectY<=0)
									{
										grupRectY+=30;
										beginTouch.y = Input.GetTouch(0).position.y;
										moveUp = true;
									}
									if(!(beginTouch.y>=Input.GetTouch(0).position.y) && grupRectY>=-500 )
									{
										grupRectY-=30;
										beginTouch.y = Input.GetTouch(0).position.y;
									}
							}
					// A drag more than 20 units up is handled the same way in the other direction:
					// the grid moves 30 toward -500 and moveDown is set.
					if(!(beginTouch.y-Input.GetTouch(0).position.y>=-20))
									if(!(Input.GetTouch(0).position.y<=beginTouch.y))
									{
										moveTime = Time.time;
										if(!(beginTouch.y<=Input.GetTouch(0).position.y) && grupRectY<=0 )
										{
											grupRectY+=30;
											beginTouch.y = Input.GetTouch(0).position.y;
											
										}
										if(!(beginTouch.y>=Input.GetTouch(0).position.y) && grupRectY>=-500)
										{
											grupRectY-=30;
											beginTouch.y = Input.GetTouch(0).position.y;
											moveDown = true;
										}
									}
				}
				// On release, a swipe of more than 20 since the last step sets the velocity to
				// ±40. Within 50 of either end, the grid is sent to that end instead.
				if (Input.GetTouch(0).phase == TouchPhase.Ended) 
				{
									if(!(beginTouch.y-Input.GetTouch(0).position.y>=-20))
											if(!(Input.GetTouch(0).position.y<=beginTouch.y))
												coff = 40;
									if(!(beginTouch.y-Input.GetTouch(0).position.y<=20))
											if(!(Input.GetTouch(0).position.y>=beginTouch.y))
												coff = -40;
										if(grupRectY >= -50)
											coff = -40;
										if(grupRectY <= -450)
											coff = 40;
				}
    	}
					// A drag keeps the grid moving at 40 per frame toward its end until the clamps
					// below clear the flag. episode stays 1, and if both flags are set, moveUp
					// wins.
					if(grupRectY < -50 && moveDown && episode == 1 )
							coff = 40;
					if(grupRectY > -450 && moveUp && episode == 1)
							coff = -40;
		// Each arrow press is a one-time push that the clamps stop at the end.
		if(strelkaDown)
		{
			coff = 40;
			strelkaDown = false;
		}
			if(strelkaUp)
			{
				coff = -40;
				strelkaUp = false;
			}
			// From 0 with coff 40: -40, -80 ... -480, -520, which is clamped to -500 after 13
			// frames.
			grupRectY = (int)(grupRectY - coff);
			// Clamping also zeroes coff, which lets the level buttons respond again.
			if(grupRectY > 0)
			{
				grupRectY = 0;
				coff = 0;
				moveUp = false;
				episode = 1;
			}
			if(grupRectY < -500 && episode == 1)
			{
				grupRectY = -500;
				coff = 0;
				episode = 1;
				moveDown = false;
			}
	}
	/// <summary>
	/// Sets the scroll velocity directly; the clamps in Update still stop it at 0 and -500.
	/// </summary>
	public void CoffAdd(int nCoff)
	{
	coff = nCoff;
	}
}
