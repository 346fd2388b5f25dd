/*
 * A single shared overlay that shows or hides a curtain and four buttons together, moving itself
 * to z 5 at the origin when shown and 10 units below when hidden. The Cancel button closes it
 * again through DisableCrossAd.
 */
using UnityEngine;

public class CrossAd : MonoBehaviour {
	internal static CrossAd instance;
	public bool enabledCrossAd;
	public tk2dTiledSprite Curtain;
	public CrossAdButton AdButton;
	public CrossAdButton QuitButton;
	public CrossAdButton CancelButton;
	public CrossAdButton RateButton;
	// Use this for initialization
	void Awake () {
		if (instance == null) 
		{
			instance = this;

		}else if(instance != null) {
			Destroy(this.gameObject);
			
		}
		// The overlay starts hidden and appears only after EnableCrossAd.
		DisableCrossAd ();
	}
	
	void Start () {
	}
	void Update () {
	}

	public void EnableCrossAd()
	{
		transform.position = new Vector3(0, 0, 5.0f);
		enabledCrossAd =true;
		Curtain.GetComponent<Renderer>().enabled = true;
		AdButton.Show ();
		QuitButton.Show ();
		CancelButton.Show ();
		RateButton.Show ();

	}
	public void DisableCrossAd()
	{
		transform.position = new Vector3(0, -10, 5);
		enabledCrossAd = false;
		Curtain.GetComponent<Renderer>().enabled = false;
		AdButton.Hide ();
		QuitButton.Hide ();
		CancelButton.Hide ();
		RateButton.Hide ();
	}
}
