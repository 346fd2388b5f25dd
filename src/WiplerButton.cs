using UnityEngine;

/// <summary>
/// Shows how many Wiplers are held; a tap uses one, killing every zombie out and showing the
/// "zaorane" effect.
/// </summary>
public class WiplerButton : MonoBehaviour {
	internal static WiplerButton instance;
	public int Wiplers = 0;
	public tk2dTextMesh WiplersText;

	void Awake () {
		if (instance == null) 
		{
			instance = this;
		}else if(instance != null) {
			Destroy(gameObject);
		}
	}

	void Start () {
		updateWiplersCount ();
	}

	public void updateWiplersCount()
	{
		WiplersText.text = Wiplers.ToString ();
	}

	internal void OnMouseDown()
	{
		// The flag is set so a tap on the button, with or without a Wipler, is not also handled as a shot.
		PlayerInputmanager.instance.leaveOneClick = true;
		if (Wiplers <= 0)
			return;
		Wiplers--;
		updateWiplersCount ();
		// Zombies already dying are left to finish, so none goes back to its pool twice.
		foreach (ZombieBasic zombie in EnemiesManager.instance.spawnedEnemies.ToArray()) {
			if (zombie.Died) continue;
			zombie.ChangeStateMachine (4);
			zombie.Die ();
		}
		GUIManager.instance.ShowZaorane ();
	}
}
