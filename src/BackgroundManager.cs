/*
 * Runs the scrolling world through one shared instance. Each frame it moves two background pieces
 * right by scrollSpeed times frame time, and wraps either piece back to x -15.3 once it passes x
 * 14. It adds the same step to distance for the GUI and raises enemy difficulty after every
 * SetLevelUpTimer units travelled. It also plays a random scream after each random delay.
 * Scrolling stays at zero until StartToMove, and other scripts such as Coin read
 * instance.scrollSpeed to drift with it.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
	internal static BackgroundManager instance;
	public AudioSource[] scream;
	public float DelayTimer;
	public ParticleSystem leafsParticles;
	public GameObject background1;
	public GameObject background2;
	public float scrollSpeed;
	public float startScrollSpeed;
	public float distance;
	public HatPowerUp Hat;
	public float maxRandomScreemDelay;
	public float minRandomScreemDelay;
	public float LevelUpTimer = 10f;
	public float SetLevelUpTimer = 10f;
	// Use this for initialization
	void Awake () {
		if (instance == null) 
		{
			instance = this;

		}else if(instance != null) {
			Destroy(gameObject);
	
		}
		leafsParticles.GetComponent<Renderer> ().sortingLayerName = "Enemies1";

	}
	
	void Start () {
		// Nothing scrolls, counts distance or levels up until StartToMove sets a speed.
		scrollSpeed = 0.0f;
	}
	float GenRandDelay()
	{
		return Random.Range (minRandomScreemDelay, maxRandomScreemDelay);
	}
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused)
			return;
		DelayTimer -= Time.deltaTime;
		if(DelayTimer<0f)
		{
			DelayTimer = GenRandDelay();
			// The int overload of Random.Range excludes its upper bound, so the index runs from 0
			// to length minus one.
			scream[Random.Range(0,scream.GetLength(0))].Play(); 		}
		var mover = scrollSpeed * Time.deltaTime;
		distance += mover;
		int _distance = (int)distance;
		// The timer drains by distance, not time: with SetLevelUpTimer 10 and scrollSpeed 2, a
		// level-up comes every 5 seconds, and none while stopped.
		LevelUpTimer -= scrollSpeed*Time.deltaTime;
		if(LevelUpTimer<0f)
		{
			print ("levelup");
			EnemiesManager.instance.DifficultyUp();
			LevelUpTimer = SetLevelUpTimer;
		}

		GUIManager.instance.SetDistance(_distance);

		var backPos = new Vector3 (background1.transform.position.x + mover , background1.transform.position.y, background1.transform.position.z);
		background1.transform.position = backPos;
		// Both pieces take background1's y, which keeps them level.
		backPos = new Vector3 (background2.transform.position.x + mover , background1.transform.position.y, background2.transform.position.z);
		background2.transform.position = backPos;
		if (background1.transform.position.x > 14.0f) {
			backPos = new Vector3 (-15.3f, background1.transform.position.y, background1.transform.position.z);
			background1.transform.position =  backPos;
			if(!Hat.HatEnable && Hat.spawned) Hat.ResetHat();
		}

		if (background2.transform.position.x > 14.0f) {
			backPos = new Vector3 (-15.3f, background1.transform.position.y, background2.transform.position.z);
			background2.transform.position = backPos;
		}

	}

	public void StartToMove()
	{		
		// gameSpeed scales the base speed, so 3 with a multiplier of 2 scrolls at 6 units per
		// second.
		scrollSpeed = startScrollSpeed * GameManager.instance.gameSpeed;

	}
	public void StopMove()
	{		
		scrollSpeed = 0.0f;

	}
}
