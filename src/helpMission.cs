/*
 * Shows a one-time tutorial as a single skinned GUI box, laid out in 800×480 units and scaled to
 * the real screen. Update moves the static step counter helpInt from 1 to 6. On the timed steps it
 * starts a coroutine that advances the counter after a delay. Steps 2 and 4 wait until their
 * assigned box object is destroyed. Step 6 hides the box and stores a PlayerPrefs key, and Start
 * then keeps the tutorial hidden on later runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class helpMission : MonoBehaviour
{
    public GUISkin helpMissionSkin;
    private Vector2 scale;
    private Vector2 pivotPoint;
    public float wScale;
    public float hScale;
    public float grupRectX;
    public float grupRectY;
    public float grupW;
    public float grupH;
    public static int helpInt;
    public static string helpText;
    private bool waitOn;
    private bool helpOn;
    public GameObject helpBoxObj01;
    public GameObject helpBoxObj02;

    public helpMission()
    {
        scale = new Vector2(1F, 1F);
        waitOn = true;
        helpOn = true;
    }

    public virtual void Start()
    {
        float w = Screen.width;
        float h = Screen.height;
        // A 1600-pixel-wide screen gives wScale = 2, so every rect drawn in OnGUI is doubled
        // horizontally.
        wScale = w / 800F;
        hScale = h / 480F;
        scale = new Vector2(wScale, hScale);
        if (!PlayerPrefs.HasKey("helpViev"))
            helpOn = true;
        else
            helpOn = false;
        helpInt = 1;
    }

    public virtual void OnGUI()
    {
        pivotPoint = new Vector2(0F, 0F);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
        GUI.skin = helpMissionSkin;
        if (helpOn)
        {
            Rect grupRect = new Rect(grupRectX, grupRectY, grupW, grupH);
            GUI.BeginGroup(grupRect);
            GUI.Box(new Rect(0F, 0F, 256F, 190F), helpText);
            GUI.EndGroup();
        }
    }

    public virtual void Update()
    {
        if (helpInt == 1)
        {
            grupRectX = 150;
            grupRectY = 27;
            helpText = "Hi \n Welcome in \n Toon Ball";
            // Update calls this on every frame of the step. Only the first call waits, because
            // waitOn stays false for the whole delay and later calls return at once.
            StartCoroutine(WaitForHalp(5, 2));
        }

        if (helpInt == 2)
        {
            grupRectX = 330;
            grupRectY = -14;
            helpText = "Click \n on the box \n please";
            // Unity's bool conversion is false once the object is destroyed, so destroying it
            // moves the tutorial to step 3.
            if (!helpBoxObj01)
                helpInt = 3;
        }

        if (helpInt == 3)
        {
            grupRectX = 150;
            grupRectY = 27;
            helpText = "Cool \n let's continue \n =)";
            StartCoroutine(WaitForHalp(4, 4));
        }

        if (helpInt == 4)
        {
            grupRectX = 120;
            grupRectY = 200;
            helpText = "Click \n on this box \n please";
            if (!helpBoxObj02)
                helpInt = 5;
        }

        if (helpInt == 5)
        {
            grupRectX = 150;
            grupRectY = 27;
            helpText = "Well done \n keep up the \n good work";
            StartCoroutine(WaitForHalp(3, 6));
        }

        if (helpInt == 6)
        {
            helpOn = false;
            grupRectX = 150;
            grupRectY = 27;
            helpText = string.Empty;
            PlayerPrefs.SetInt("helpViev", 1);
        }
    }

    public virtual IEnumerator WaitForHalp(int timeWait, int nextStep)
    {
        if (waitOn)
        {
            waitOn = false;
            yield return new WaitForSeconds(timeWait);
            helpInt = nextStep;
            waitOn = true;
        }
    }
}
