/*
 * Runs the logo intro. After two seconds it activates Google Play Games and starts sign-in, slides
 * and shakes the logo, waits three seconds, fades the Fade object to black over two seconds, and
 * loads scene index 1.
 */
using UnityEngine;

public class LogoScript : MonoBehaviour {
    public GameObject Fade;
  	void Start ()
    {
        // Resets Time.timeScale to 1, so a scale left at 0 (as PuseButton's pause sets it) cannot
        // stall Invoke and the tweens.
        Time.timeScale = 1;
        Invoke("delay", 2.0f);
	}

    void delay()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
        });
        Vector3 moveTo = new Vector3(0, 0, -10);
        iTween.MoveTo(gameObject, iTween.Hash("position", moveTo, "time", 0.4, "EaseType", "easeOutCubic", "onComplete", "onPosition"));

        Vector3 punchBy = new Vector3(2.0f, 2.0f, 25.0f);
        iTween.PunchRotation(gameObject, iTween.Hash("amount", punchBy, "time", 1, "delay", .2));
  
    }
	void Update () {
    
	}
    void onPosition()
    {
        Invoke("FadeOut", 3.0f);
    }

    void FadeOut()
    {
        iTween.ColorTo(Fade, iTween.Hash("time", 2, "color", Color.black,"oncomplete","changeScene"));
        // The scene change is scheduled to match the two-second fade.
        Invoke("changeScene", 2.0f);
    }
    void changeScene()
    {
        print("change scene start");
        
        Application.LoadLevel(1);
    }
}
