/*
 * A collectible. When an object tagged boll enters its trigger, it hides itself, adds starScore to
 * psichic.pScore, plays a sound, spawns an effect and shows the value as floating text. Start
 * picks the value from a range chosen by level index and schedules removal five seconds later,
 * whether or not the star is collected.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class starUp : MonoBehaviour
{
    public AudioClip bollSound1;
    
    public int starScore;
    
    public GameObject starFx;
    
    public GUISkin mySkin;
    
    public bool collOn;
    
    public Rect grupRect;

    public starUp() {
        grupRect = new Rect(0, 0, 0, 0);
    }

    public void Start()
    {
        // Levels 5 and 10 use 20 to 99, 15 and 20 use 80 to 199, and so on up to 55 and 60 with
        // 420 to 599, since the int Random.Range excludes its upper bound. Any other level keeps
        // the Inspector value.
        if (Application.loadedLevel == 10)
        {
            starScore = UnityEngine.Random.Range(20, 100);
        }
        if (Application.loadedLevel == 20)
        {
            starScore = UnityEngine.Random.Range(80, 200);
        }
        if (Application.loadedLevel == 30)
        {
            starScore = UnityEngine.Random.Range(150, 300);
        }
        if (Application.loadedLevel == 40)
        {
            starScore = UnityEngine.Random.Range(220, 400);
        }
        if (Application.loadedLevel == 50)
        {
            starScore = UnityEngine.Random.Range(350, 500);
        }
        if (Application.loadedLevel == 60)
        {
            starScore = UnityEngine.Random.Range(420, 600);
        }
        if (Application.loadedLevel == 5)
        {
            starScore = UnityEngine.Random.Range(20, 100);
        }
        if (Application.loadedLevel == 15)
        {
            starScore = UnityEngine.Random.Range(80, 200);
        }
        if (Application.loadedLevel == 25)
        {
            starScore = UnityEngine.Random.Range(150, 300);
        }
        if (Application.loadedLevel == 35)
        {
            starScore = UnityEngine.Random.Range(220, 400);
        }
        if (Application.loadedLevel == 45)
        {
            starScore = UnityEngine.Random.Range(350, 500);
        }
        if (Application.loadedLevel == 55)
        {
            starScore = UnityEngine.Random.Range(420, 600);
        }
        collOn = false;
        Destroy(gameObject, 5);
    }

    public void OnGUI()
    {
        GUI.skin = mySkin;
        // The text shows only after pickup. Y is flipped because GUI coordinates grow downward
        // while screen coordinates grow upward.
        if (collOn)
        {
            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
            grupRect = new Rect(screenPos.x, Screen.height - screenPos.y, 160, 60);
            GUI.Box(grupRect, string.Empty + starScore);
        }
    }

    public IEnumerator OnTriggerEnter(Collider other)
    {
        // !collOn counts the score once even if the trigger fires again during the sound.
        if (other.gameObject.tag == "boll" && !collOn)
        {
            renderer.enabled = false;
            collOn = true;
            audio.clip = bollSound1;
            audio.pitch = UnityEngine.Random.Range(0.8F, 1.2F);
            psichic.pScore += starScore;
            Instantiate(starFx, transform.position, transform.rotation);
            audio.Play();
            // A 2-second destroy is scheduled after the clip ends, but the 5-second destroy from
            // Start still applies, so whichever comes first removes the object.
            yield return new WaitForSeconds(audio.clip.length);
            Destroy(gameObject, 2);
        }
    }

    public void Update()
    {
    }
}
