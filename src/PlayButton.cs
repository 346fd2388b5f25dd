using UnityEngine;

/// <summary>
/// Starts the run when tapped, then hides the menu buttons and punches this button's scale.
/// </summary>
public class PlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	internal void OnMouseDown()
	{
		
		PlayerInputmanager.instance.menuMode = false;
		// The tap that starts the run is not also handled as a shot.
		PlayerInputmanager.instance.leaveOneClick = true;
		// Turning off the collider stops a second tap from starting the game again.
		GetComponent<Collider> ().enabled = false;
		GameManager.instance.PlayGame ();
		GUIManager.instance.hideButtons ();
		iTween.PunchScale(this.gameObject,iTween.Hash("x",0.2, "y",0.2, "z",0.2,"oncomplete", "clicked", "time", 1));
	}	

}
