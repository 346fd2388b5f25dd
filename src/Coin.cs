/*
 * A coin that waits hidden under CoinParent until PopCoin detaches it, shows it and tweens it up,
 * after which fallDown bounces it down. While loose it drifts right with the background and resets
 * past x 10. Tapping it sends it to the coin GUI, where AddCoin bumps the count and Reset puts it
 * back under its parent.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public bool collected;
	public bool poped;
	public GameObject CoinParent;
	// Use this for initialization
	void Start () {
		transform.GetComponent<Renderer>().enabled = false;
		transform.GetComponent<Collider>().enabled = false;
	}

	public void SetLayer(string layerName)
	{
		transform.GetComponent<Renderer> ().sortingLayerName = layerName;
	}
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused)
			return;
		// A collected coin is moved by its fly-to-GUI tween instead of drifting.
		if (poped && !collected) {
			var mover = transform.position + Vector3.right * Time.deltaTime *BackgroundManager.instance.scrollSpeed;
			transform.position = mover;
		}
		if(transform.position.x>10.0f)
		{
			Reset ();
		}
		
	}
	public void PopCoin()
	{
		
		transform.GetComponent<Renderer>().enabled = true;
		transform.parent = null;
		poped = true;
		var path = new Vector3[2];
		path[0]= new Vector3(transform.position.x, transform.position.y,transform.position.z);
		path[1]= new Vector3(transform.position.x+0.2f, transform.position.y+2.0f,transform.position.z);
		// iTween calls onComplete by method name on this object, so fallDown, Dest and AddCoin
		// must keep these exact names.
		iTween.MoveTo(gameObject,iTween.Hash( "path",path,"time",0.5f,
		                                     "EaseType","easeOutQuad", "onComplete", "fallDown"));
	}

	public void fallDown()
	{
		// The collider turns on only once the coin starts falling, so it can't be tapped during
		// the rise.
		transform.GetComponent<Collider>().enabled = true;
		var path = new Vector3[2];
		path[0]= new Vector3(transform.position.x, transform.position.y,transform.position.z);
		path[1]= new Vector3(transform.position.x+0.5f, transform.position.y-4.0f,transform.position.z);
		iTween.MoveTo(gameObject,iTween.Hash( "path",path,"time",2.0f,
		                                     "EaseType","easeOutBounce",
		                                     "onComplete", "Dest"));
	}

	public void Dest()
	{
	}

	public void Collect()
	{
		collected = true;
		var pos = GUIManager.instance.CoinGUI.transform.position;
		iTween.MoveTo(transform.gameObject, iTween.Hash("position", pos, "time",3, 
		                                              "EaseType","easeOutExpo", "onComplete","AddCoin"));

	}
	public void AddCoin()
	{
		GUIManager.instance.AddCoin ();
		Reset ();
	}
	internal void OnMouseDown()
	{
		MyPlayer.instance.PlayCoinCollect ();
		// Disabling the collider first stops a second tap from collecting the same coin.
		transform.GetComponent<Collider> ().enabled = false;
		Collect ();
		PlayerInputmanager.instance.leaveOneClick = true;
	}

	public void Reset()
	{
		transform.GetComponent<Collider>().enabled = false;
		transform.GetComponent<Renderer>().enabled = false;
		collected=false;
		poped=false;
		// A coin without a CoinParent has nowhere to go back to and is destroyed; otherwise it
		// waits hidden 2 units above the parent.
		if (CoinParent != null) {
						transform.parent = CoinParent.transform;
						transform.localPosition = new Vector3 (0, 2f, 0);
				} else {
			Destroy(transform.gameObject);
				}
	}
}
