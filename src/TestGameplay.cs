/*
 * Fires at each tap or click and scrolls two backgrounds. A touch on Android or iPhone, or a
 * left-click elsewhere, moves Crosshair to that world point, turns Reka toward it and launches
 * bulletPrefab from lufa. From four seconds after Start, both backgrounds slide right and wrap
 * around.
 */
using UnityEngine;





public class TestGameplay : MonoBehaviour



{

	public GameObject Backround1;



	public GameObject Backround2;



	public tk2dCamera cameraObject;



	public GameObject bulletPrefab;



	public GameObject lufa;



	public GameObject Reka;



	public GameObject Crosshair;



	bool  move = false;



	public float speed = 0.001f;





	void  Start ()



	{



		Invoke ("StartScroll",4f);



	}







	void  Update ()



	{

		bool  valid  = false;



		Vector3  pos  = Vector3.zero;



		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)

		{

			// On touch devices a shot fires on every frame a finger is down; with a mouse, only on
			// the frame the button is pressed.
			if(Input.touchCount > 0) // if has touch input

			{

				pos = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y , 0 );

				valid = true;



			}



		}

		else

		{

			if(Input.GetMouseButtonDown (0))

			{

				pos = Input.mousePosition;

				valid = true;



			}



		}



		if(valid)

		{

			//deal with pos here, the position of the input  pos.x and pos.y

			Vector3  wpos  = cameraObject.ScreenCamera.ScreenToWorldPoint (pos);

			// Flattens the point to z = 0 so the aim direction lies in the 2D plane.
			wpos.z=0;

			Crosshair.transform.position = wpos;



			var  dir  = (wpos - Reka.transform.position).normalized;



			Reka.transform.up = dir;



			Vector3  angleVector  = Reka.transform.localEulerAngles;



			// Rebuilds the rotation from the negated z angle plus a fixed offset, keeping only
			// rotation about z.
			Reka.transform.localEulerAngles = new Vector3(0,0,-angleVector.z + 51 + 90);



			GameObject  bullet  = (GameObject)Instantiate(bulletPrefab, lufa.transform.position, Quaternion.identity);



			bullet.GetComponent<Rigidbody>().AddForce (dir * 1600f);

		}



		if(move)

		{

			var  currentSpeed  = speed * Time.deltaTime;



			Vector3  newPos = new Vector3(Backround1.transform.position.x + currentSpeed, 0f, Backround1.transform.position.z);



			Backround1.transform.position = newPos;



			Vector3  newPos2 = new Vector3(Backround2.transform.position.x + currentSpeed, 0f, Backround2.transform.position.z);



			Backround2.transform.position = newPos2;



			// A background past x = 14 jumps back to -15.3, so the two pieces cycle endlessly.
			if(Backround1.transform.position.x > 14f)

			{

				newPos = new Vector3(-15.3f, 0f, Backround1.transform.position.z);



				Backround1.transform.position = newPos;

			}



			if(Backround2.transform.position.x > 14f)

			{

				newPos2 = new Vector3(-15.3f, 0f, Backround2.transform.position.z);



				Backround2.transform.position = newPos2;

			}



		}



	}







	void  StartScroll ()



	{



		move=true;



	}



}
