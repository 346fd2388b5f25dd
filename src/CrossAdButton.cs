/*
 * One button of the overlay. Show and Hide switch its renderer, its collider and its optional
 * label together, and a tap acts on buttonType: it quits the app, closes the overlay, or opens a
 * store page.
 */
using UnityEngine;

public class CrossAdButton : MonoBehaviour {

	public CrossAdButtonType buttonType;
	public tk2dTextMesh buttonText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show()
	{
			// Buttons without a label skip the text mesh.
			if(buttonText)
			buttonText.GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().enabled = true;
		GetComponent<Collider>().enabled = true;
	}

	public	void Hide()
	{
		if(buttonText)
			buttonText.GetComponent<Renderer>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		GetComponent<Collider>().enabled = false;
	}

	internal void OnMouseDown()
	{
		// Hide disables the collider, so hidden buttons receive no OnMouseDown.
		switch(buttonType)
		{
			case CrossAdButtonType.Quit:
				Application.Quit();
			break;
			case CrossAdButtonType.Cancel:
			CrossAd.instance.DisableCrossAd();
			break;
			case CrossAdButtonType.AdGame:
			Application.OpenURL ("market://details?id=com.beltetra.shaggyMonsters");
			break;
			case CrossAdButtonType.Rate:
			Application.OpenURL ("market://details?id=com.Beltetra.LikeABoss");
			break;

		}
	}

}
