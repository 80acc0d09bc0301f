/*
 * Runs a level's shared logic from one object. Start sets gravity, the GUI scale and music volume,
 * and resets the static score. OnGUI draws the home, restart and score controls. Update handles
 * mouse and touch input. A press that raycasts onto a box tagged destrBox or destrBoxIn spawns
 * particles, plays a random break sound and destroys the box. A press on the object named speedTrg
 * grabs it instead, so horizontal drags rotate it. LateUpdate applies a single push whenever
 * addBollForce is set.
 */
using System;
using UnityEngine;

[Serializable]
public class psichic : MonoBehaviour
{
    /// <summary>
    /// Last raycast result, shared by the mouse and touch branches of Update.
    /// </summary>
    public RaycastHit hit;
    
    public Ray ray;
    
    /// <summary>
    /// Screen position of the last drag sample. Only x is compared, and it is moved to the current
    /// x after each rotation step, so each step is measured from the previous sample.
    /// </summary>
    public Vector2 beginTouch;

    /// <summary>
    /// True while a press that began on speedTrg is held; it also stops box destruction during that
    /// drag.
    /// </summary>
    public bool beginTouchOn;
    
    public GameObject moveTouchObject;
    
    public AudioClip bollSound1;
    
    public AudioClip clickSound;
    
    public Texture beckText;
    
    public Texture homeText;
    
    public Texture startPoint;
    
    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so each press picks one of these
    /// slots at random.
    /// </summary>
    public AudioClip[] boxDestr = new AudioClip[3];
    
    public GameObject particlPref;
    
    public bool addBollForce;
    
    public GUISkin mySkin;
    
    /// <summary>
    /// Scale applied to all GUI drawing so that a layout built for 800x480 fills the real screen;
    /// Start computes it.
    /// </summary>
    private Vector2 scale = new Vector2(1, 1);
    
    private Vector2 pivotPoint;
    
    public float wScale;
    
    public float hScale;
    
    /// <summary>
    /// Static, so starUp adds collected star values to the same score this script displays.
    /// </summary>
    public static float pScore;
    
    public GameObject starPref;

    public void Start()
    {
        Vector3 gravity = Physics.gravity;
        gravity.y = -9.81F;
        Physics.gravity = gravity;
        Vector3 rotation = transform.eulerAngles;
        rotation.z = 180;
        transform.eulerAngles = rotation;
        float width = Screen.width;
        float height = Screen.height;
        // For a 1600x960 screen, wScale and hScale are both 2, so ScaleAroundPivot at 0,0 draws
        // Rect(20,0,70,70) at 40,0 with size 140.
        wScale = width/800;
        hScale = height/480;
        scale = new Vector2(wScale, hScale);
        // GetInt returns 0 for a missing key, so music is muted unless musicOn was stored above
        // zero.
        if (PlayerPrefs.GetInt("musicOn") > 0)
        {
            GameObject.Find("soundtrec1").audio.volume = 0.5F;
        }
        else
        {
            GameObject.Find("soundtrec1").audio.volume = 0;
        }
        pScore = 999;
    }

    public void OnGUI()
    {
        GUI.skin = mySkin;
        pivotPoint = new Vector2(0, 0);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
        // Level index 0 gets no buttons.
        if (Application.loadedLevel != 0)
        {
            if (GUI.Button(new Rect(20, 0, 70, 70), homeText))
            {
                audio.clip = clickSound;
                audio.Play();
                Application.LoadLevel(0);
            }
            // The help and custom scenes get only the home button; other levels also get restart
            // and the score box.
            if (Application.loadedLevelName != "help" && Application.loadedLevelName != "custom")
            {
                if (GUI.Button(new Rect(100, 0, 70, 70), beckText))
                {
                    audio.clip = clickSound;
                    audio.Play();
                    // Reloading the current index restarts the level, and Start then resets pScore
                    // to 999.
                    Application.LoadLevel(Application.loadedLevel);
                }
                // The 00 format pads to at least two digits, so 7 shows as 07 and 999 as 999; the
                // leading newline puts the number on the box's second line.
                GUI.Box(new Rect(640, 7, 140, 60), "\n" + string.Format("{0:00}", pScore));
            }
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        // The bounce sound is skipped while any clip is playing on this shared source, so contacts
        // do not cut off a click or break sound.
        if (!audio.isPlaying)
        {
            audio.clip = bollSound1;
            audio.pitch = UnityEngine.Random.Range(0.8F, 1.2F);
            audio.Play();
        }
    }

    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            beginTouch = Input.mousePosition;
            if (Physics.Raycast(ray, out hit, 100))
            {
                // !beginTouchOn keeps boxes intact while a speedTrg drag is active.
                if (hit.collider.tag == "destrBox" && !beginTouchOn)
                {
                    Instantiate(particlPref, hit.collider.transform.position, hit.collider.transform.rotation);
                    audio.clip = boxDestr[UnityEngine.Random.Range(0, boxDestr.Length)];
                    audio.pitch = UnityEngine.Random.Range(0.8F, 1.2F);
                    audio.Play();
                    Destroy(hit.collider.gameObject);
                }
                if (hit.collider.tag == "destrBoxIn" && !beginTouchOn)
                {
                    Instantiate(particlPref, hit.collider.transform.position, hit.collider.transform.rotation);
                    audio.clip = boxDestr[UnityEngine.Random.Range(0, boxDestr.Length)];
                    audio.pitch = UnityEngine.Random.Range(0.8F, 1.2F);
                    audio.Play();
                    Destroy(hit.collider.gameObject);
                }
                // A hit on the object named speedTrg starts a drag and remembers that object as
                // the one to rotate.
                if (hit.collider.name == "speedTrg")
                {
                    beginTouchOn = true;
                    moveTouchObject = hit.collider.gameObject;
                }
            }
        }
        if (Input.GetMouseButton(0) && beginTouchOn)
        {
            // Each frame in which x changed gives one 2-degree step: left turns +2 about z, right
            // turns -2. For example, moving from x 300 to 290 gives a single +2 step, whatever the
            // distance.
            if (beginTouch.x > Input.mousePosition.x)
            {
                moveTouchObject.transform.Rotate(0, 0, 2);
                beginTouch.x = Input.mousePosition.x;
            }
            if (beginTouch.x < Input.mousePosition.x)
            {
                moveTouchObject.transform.Rotate(0, 0, -2);
                beginTouch.x = Input.mousePosition.x;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            beginTouchOn = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("menu");
        }
        // The touch path repeats the mouse logic for the first touch, but it raycasts every frame
        // the touch exists, not only when it begins. Sliding a finger across boxes therefore
        // destroys each one it passes unless a speedTrg drag is active.
        if (Input.touchCount > 0)
        {
            ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                beginTouch = Input.GetTouch(0).position;
            }
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.collider.tag == "destrBox" && !beginTouchOn)
                {
                    Instantiate(particlPref, hit.collider.transform.position, hit.collider.transform.rotation);
                    audio.clip = boxDestr[UnityEngine.Random.Range(0, boxDestr.Length)];
                    audio.pitch = UnityEngine.Random.Range(0.8F, 1.2F);
                    audio.Play();
                    Destroy(hit.collider.gameObject);
                }
                if (hit.collider.tag == "destrBoxIn" && !beginTouchOn)
                {
                    Instantiate(particlPref, hit.collider.transform.position, hit.collider.transform.rotation);
                    audio.clip = boxDestr[UnityEngine.Random.Range(0, boxDestr.Length)];
                    audio.pitch = UnityEngine.Random.Range(0.8F, 1.2F);
                    audio.Play();
                    // Unlike the mouse path, a touched destrBoxIn box also spawns starPref.
                    Instantiate(starPref, hit.collider.transform.position, hit.collider.transform.rotation);
                    Destroy(hit.collider.gameObject);
                }
                if (hit.collider.name == "speedTrg")
                {
                    beginTouchOn = true;
                    moveTouchObject = hit.collider.gameObject;
                }
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved && beginTouchOn)
            {
                if (beginTouch.x > Input.GetTouch(0).position.x)
                {
                    moveTouchObject.transform.Rotate(0, 0, 2);
                    beginTouch.x = Input.GetTouch(0).position.x;
                }
                if (beginTouch.x < Input.GetTouch(0).position.x)
                {
                    moveTouchObject.transform.Rotate(0, 0, -2);
                    beginTouch.x = Input.GetTouch(0).position.x;
                }
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                beginTouchOn = false;
            }
        }
    }

    public void LateUpdate()
    {
        // Pushes 500 along world x once per setting of the flag; clearing the flag keeps the force
        // from repeating every frame.
        if (addBollForce)
        {
            rigidbody.AddForce(500, 0, 0);
            addBollForce = false;
        }
    }
}
