/*
 * Scene singleton that drives the run. PlayGame starts the scrolling, enemy spawning and player
 * control. EndGame forces a pause and, after 1 / gameSpeed seconds, fills the end board from
 * GUIManager's counters. Update maps Escape to loading scene 1 or to the cross ad.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameManager : MonoBehaviour {

    internal static GameManager instance;

    public int distance = 0;
    public int coins = 0;

    public SystemLanguage lng;

    public float gameSpeed = 1;

    public void EndGame()
    {
        PuseButton.instance.BoardForcePause = true;
        // Invoke uses scaled time and calls ShowResults by name; a gameSpeed of 2 gives a 0.5
        // second delay.
        Invoke("ShowResults", 1 / gameSpeed);

    }

    public void ShowResults()
    {
        EndGameBoard.instance.SetDistance(GUIManager.instance.GUIDistance);
        EndGameBoard.instance.SetCoins(GUIManager.instance.GUICoinsNumber);
        EndGameBoard.instance.ShowBoard();
        
    }

    public void PlayGame()
    {
        GUIManager.instance.HideStartGUI();
        BackgroundManager.instance.StartToMove();
        EnemiesManager.instance.StartSpawn();
        MyPlayer.instance.Walk();
        MyPlayer.instance.Control(true);
    }

    public void PouseGame(bool on)
    {

    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }

        // Keeps the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	void Start () 
    {
        Time.timeScale = 1;
        MyPlayer.instance.ControlledPlayer(true);
        MyPlayer.instance.Walk();
	}

    /// <summary>
    /// Escape is checked before the pause return, so it still works while paused.
    /// </summary>
    void Update()
    {
        if(GUIManager.instance.StartGUIon)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel(1);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CrossAd.instance.EnableCrossAd();
            }
        }
        if (PuseButton.instance.GamePoused == true)
            return;
    }
	
}
