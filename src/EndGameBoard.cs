/*
 * The end-of-run panel, kept as one instance across scene loads. ShowBoard reports the GUI's
 * distance and headshot totals to the platform leaderboards, ignoring the result, then pauses the
 * game and slides the board to the origin. SetDistance and SetCoins fill its labels.
 */
using UnityEngine;

public class EndGameBoard : MonoBehaviour {
	internal static EndGameBoard instance;
	public tk2dTextMesh Distance;
	public tk2dTextMesh Coins;
	// Use this for initialization
	void Awake () {
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		
		}else if(instance != null) {
			Destroy(gameObject);
		
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void ShowBoard()
	{
		
		Social.ReportScore (GUIManager.instance.GUIDistance, "LEADERBOARD_DISTANCE_ID", delegate(bool success) {
		});

		Social.ReportScore (GUIManager.instance.GUIHeadshots, "LEADERBOARD_HEADSHOTS_ID", delegate(bool success) {
		});
		PuseButton.instance.Pause (true);
		// ignoretimescale keeps the slide running whatever the time scale is during the pause.
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "time",.5f, 
		                                             "EaseType","easeOutExpo","ignoretimescale",true));
	}

	public void SetDistance(int distance)
	{
		Distance.text = distance.ToString ();
	}
	public void SetCoins(int coins)
	{
		Coins.text = coins.ToString ();
	}
}
