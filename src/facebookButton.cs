using UnityEngine;

public class facebookButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	internal void OnMouseDown () {
		
		Application.OpenURL ("https://www.facebook.com/pages/ExampleStudio/1000000000000001");
		// Pulse adds 0.2 on each scale axis and settles back over one second.
		iTween.PunchScale(gameObject, iTween.Hash("x",0.2,"y",0.2, "z",0.2, "oncomplete","clicked","time",1)); 
	}
}
