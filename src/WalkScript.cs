/*
 * Moves its own object right along local x each frame by speed times the frame time, holding still
 * while PuseButton.instance reports GamePoused.
 */
using UnityEngine;




public class WalkScript : MonoBehaviour


{

	bool  move = false;



	public float speed = 0.001f;

	// Use this for initialization

	void Start () 

	{



	}

	// Update is called once per frame

	void  Update ()


	{



		if(PuseButton.instance.GamePoused == true)



			return;



		var  currentSpeed  = speed * Time.deltaTime;



		Vector3  newPos = new  Vector3(gameObject.transform.localPosition.x + currentSpeed, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);



		gameObject.transform.localPosition = newPos;



	}



}
