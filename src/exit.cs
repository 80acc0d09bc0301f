/*
 * Ends a level when the object tagged "boll" enters this trigger, and draws the result panel
 * afterwards. OnTriggerEnter saves progress and best scores to PlayerPrefs, sets endOn and endLvl,
 * and ducks the music while the end sound plays. Update reads endOn to stop the score decay and to
 * pull and shrink the ball into the exit, and OnGUI reads endLvl to slide in the panel with
 * Restart, Menu and Next. In the "endGame" scene, OnGUI shows a closing message instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class exit : MonoBehaviour
{
    public float scaleFactor;
    public bool scaleDo;
    public bool endLvl;
    public GUISkin mySkin;
    public GUISkin mySkin2;
    private Vector2 scale = new Vector2(1, 1);
    private Vector2 pivotPoint;
    public float wScale;
    public float hScale;
	public GameObject sphereBoom;
	private int grupRectY;
	public AudioClip endSound;
	public AudioClip clic;
	public bool endOn;
	public bool newRecord;
	
    // Use this for initialization
    void Start ()
    {
		endOn = false;
        scaleFactor = 0.09f;
        endLvl = false;
		// Starts the panel above the visible area; OnGUI moves it down.
		grupRectY = -400;
        float wWidth = Screen.width;
        float wHeight = Screen.height;
        // OnGUI lays out in an 800x480 space, so these ratios map it to the real screen; on
        // 1600x960 both are 2, and x 175 lands at pixel 350.
        wScale = wWidth / 800;
        hScale = wHeight / 480;
        scale = new Vector2( wScale, hScale);
		newRecord = false;
    }
	
    void OnGUI()
    {
        GUI.skin = mySkin;
        pivotPoint = new Vector2(0, 0);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
        if (endLvl)
        {
			// OnGUI runs several times per frame, and each call moves the panel 40 down while it
			// is above 90: -400, -360, ... 80, 120, where it stops.
			if(grupRectY < 90)
				grupRectY +=40;
			GUI.BeginGroup( new Rect ( 175, grupRectY, 450, 300 ) );
			string _newRecord = "";
			if(newRecord)
				_newRecord = "\n New Record !";
				
                // "{0:00}" pads the score to at least two digits with no decimals, so 7 shows as
                // "07".
                GUI.Box(new Rect(0, 0, 450, 300), "\n Level Complit!!!" + _newRecord + "\n Score : "+string.Format("{0:00}", psichic.pScore));
                if (GUI.Button(new Rect(30, 200, 130, 50), "Restart"))
                {
                    Application.LoadLevel(Application.loadedLevel);
					audio.clip = clic;
					audio.Play();
                }
                if (GUI.Button(new Rect(160, 200, 130, 50), "Menu"))
                {
                    Application.LoadLevel("menu");
					audio.clip = clic;
					audio.Play();
                }
                if (GUI.Button(new Rect(290, 200, 130, 50), "Next"))
                {
					// Loads the next scene by build index, so the levels must be in build order.
					Application.LoadLevel(Application.loadedLevel + 1);
					audio.clip = clic;
					audio.Play();
                }
			GUI.EndGroup();
        }
		// Checked apart from endLvl and on every call, so this panel also uses grupRectY to slide
		// in.
		if(Application.loadedLevelName == "endGame")
		{
			GUI.skin = mySkin2;
			if(grupRectY < 90)
				grupRectY +=40;
			GUI.BeginGroup( new Rect ( 175, grupRectY, 500, 300 ) );
			
                GUI.Box(new Rect(0, 0, 500, 300), "\n Congratulations. \n You passed the first 40 levels. \n If you like the game "+
				"\n then expect to continue.");
				GUI.skin = mySkin;
				
                if (GUI.Button(new Rect(190, 200, 130, 50), "Menu"))
                {
                    Application.LoadLevel("menu");
					audio.clip = clic;
					audio.Play();
                }
            
			GUI.EndGroup();
		}
    }

	/// <summary>
	/// Returning IEnumerator lets Unity run this trigger as a coroutine, so it can wait for the
	/// sound below.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other)
    {
		int allPoint;
        if (other.gameObject.tag == "boll")
        {
			// Keeps the highest unlocked index: finishing scene 3 stores 4 unless 4 or more is
			// already stored, and the menu unlocks buttons up to that value.
			if(PlayerPrefs.GetInt("levelComplCount")<Application.loadedLevel+1)
				PlayerPrefs.SetInt("levelComplCount", Application.loadedLevel+1 );
			// Stops physics on the ball so Update can move it by Lerp without the rigidbody
			// fighting it.
			GameObject.FindWithTag("boll").rigidbody.isKinematic = true;
			endOn = true;
			//----------point counting
			if(PlayerPrefs.HasKey("levelStar" + Application.loadedLevel))
			{
			// точки которые уже заработал
				if(PlayerPrefs.GetInt("levelStar" + Application.loadedLevel) < psichic.pScore)
				{
					// allPoint is the sum of the per-level bests, so the old best is swapped for
					// the new one: total 50, old best 10, new 25 gives 65. An equal or lower score
					// changes nothing and newRecord stays false.
					allPoint = PlayerPrefs.GetInt("allPoint");
					allPoint -= PlayerPrefs.GetInt("levelStar" + Application.loadedLevel);
					allPoint += (int)psichic.pScore;
					PlayerPrefs.SetInt("allPoint", allPoint );
					PlayerPrefs.SetInt("levelStar" + Application.loadedLevel, (int)psichic.pScore );
					newRecord = true;
				}
			}
			else
			{
				// A first completion always counts as a record, even with a score of 0; (int)
				// drops the fraction of the score.
				PlayerPrefs.SetInt("levelStar" + Application.loadedLevel, (int)psichic.pScore );
				allPoint = PlayerPrefs.GetInt("allPoint");
					allPoint += (int)psichic.pScore;
					PlayerPrefs.SetInt("allPoint", allPoint );
					newRecord = true;
			}
			
			audio.clip = endSound;
			audio.Play();
			// Lowers the music to 0.1 during the end sound, or keeps it at 0 when music is off.
			if(PlayerPrefs.GetInt("musicOn") > 0)
            	GameObject.Find("soundtrec1").audio.volume = 0.1f;
            else
            	GameObject.Find("soundtrec1").audio.volume = 0;
			endLvl = true;
			// audio.clip is still endSound here, so the wait lasts that clip; the music then goes
			// back to 0.5.
			yield return new WaitForSeconds(audio.clip.length);
           
			if(PlayerPrefs.GetInt("musicOn") > 0)
				GameObject.Find("soundtrec1").audio.volume = 0.5f;
		    else
		   		GameObject.Find("soundtrec1").audio.volume = 0;
        }
    }
    // Update is called once per frame
    void Update ()
    {
		
        transform.Find("exitTexture").transform.Rotate (0, 1, 0);
         
        // Pulses exitTexture2 by 0.001 per frame between about 0.05 and 0.1, starting at 0.09 and
        // shrinking first.
        if (scaleFactor < 0.05f )
            scaleDo = true;
        if (scaleFactor > 0.1f)
            scaleDo = false;
       
        if (scaleDo == true)
            scaleFactor = scaleFactor + 0.001f;
        else
            scaleFactor = scaleFactor - 0.001f;
        transform.Find("exitTexture2").transform.localScale = new Vector3(scaleFactor, 0.14f, scaleFactor);
		// After the trigger, the ball moves 5% of its remaining distance to the exit each frame
		// while its Plane loses 0.001 of x and z. This stops once x reaches 0.
		if(endOn)
		{
			GameObject boll = GameObject.FindWithTag("boll");
			if(!(boll.transform.Find("Plane").transform.localScale.x <= 0))
			{
				boll.transform.position = Vector3.Lerp(boll.transform.position, transform.position, 0.05f);
				float size = boll.transform.Find("Plane").transform.localScale.x - 0.001f;
				Vector3 zoom = boll.transform.Find("Plane").transform.localScale;
				zoom.x = size;
				boll.transform.Find("Plane").transform.localScale = zoom;
				size = boll.transform.Find("Plane").transform.localScale.z - 0.001f;
				zoom = boll.transform.Find("Plane").transform.localScale;
				zoom.z = size;
				boll.transform.Find("Plane").transform.localScale = zoom;
			}
		}
		else
			psichic.pScore -= 0.5f;
		// While the level runs, the score loses 0.5 per frame, so 60 frames cost 30 points. The
		// clamp holds it at 0 or above, and the decay stops once endOn is set.
		if(psichic.pScore < 0)
			psichic.pScore = 0;
		
		
    }
	
}
