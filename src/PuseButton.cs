/*
 * A singleton pause toggle. Clicking flips GamePoused, which other scripts' Update methods check,
 * freezes or resumes the player and enemy animators, sets Time.timeScale to 0 or 1, and slides the
 * curtain in or out.
 */
using UnityEngine;

public class PuseButton : MonoBehaviour {
    static public PuseButton instance;

    public bool GamePoused = false;

    public GameObject PouseCurtain;
    public GameObject PauseText;

    public bool BoardForcePause = false;
    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != null) Destroy(this.gameObject);
    }

    void Start()
    {
        PauseText.transform.GetComponent<Renderer>().enabled = false;
    }


	void Update ()
    {
	
	}

    void OnMouseDown()
    {
        if (GamePoused == false)
        {
            // Keeps the click on the button from firing a shot once play resumes.
            PlayerInputmanager.instance.leaveOneClick = true;
            Pause(true);
            PauseText.transform.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            PlayerInputmanager.instance.leaveOneClick = true;
            Pause(false);
            PauseText.transform.GetComponent<Renderer>().enabled = false;
        }
    }

    public void Pause(bool pause)
    {
        if (pause)
        {
            GamePoused = true;
            // By MyPlayer's convention, false means pause.
            MyPlayer.instance.Pouse(false);
            EnemiesManager.instance.Pouse(false);
            Time.timeScale = 0.0f;
            // ignoretimescale lets the curtain animate even though timeScale was just set to 0.
            iTween.MoveTo(PouseCurtain, iTween.Hash("position", Vector3.zero, "time", 0.5f, "EaseType", "easeOutExpo", "ignoretimescale", true));
            // With BoardForcePause set, the button's own sprite hides while paused and returns on
            // resume.
            if(BoardForcePause) transform.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            GamePoused = false;
             MyPlayer.instance.Pouse(true);
            EnemiesManager.instance.Pouse(true);
            Time.timeScale = 1.0f;
            iTween.MoveTo(PouseCurtain, iTween.Hash("position", new Vector3(0,15,0), "time", 0.5f, "EaseType", "easeOutExpo", "ignoretimescale", true));
            if (BoardForcePause) transform.GetComponent<Renderer>().enabled = true;
        }
    }

    /// <summary>
    /// The collider is disabled with the renderer, so a hidden button cannot receive OnMouseDown.
    /// </summary>
    public void HideButton()
    {
        transform.GetComponent<Renderer>().enabled=false;
        transform.GetComponent<Collider>().enabled=false;
    }

    public void ShowButton()
    {
        transform.GetComponent<Renderer>().enabled = true;
        transform.GetComponent<Collider>().enabled = true;
    }
}
