/*
 * A pooled projectile that flies to the player's position along a curved path. Activate shows the
 * ball and hands its motion to a helper object made in Start, which iTween moves while the ball
 * rides along as its child. Hitting the player (while active) or a bullet spawns a particle and
 * calls Deactivate, which stops the tween, unparents and hides the ball. Update also deactivates
 * it after 5 unpaused seconds.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

	public bool activated;
	public float m_force;
	public float m_lifetime;
	public ParticleSystem hitParticle;
	public int HitDamage = 10;

	public void Activate(Vector3 position, float height, float force){
		activated = true;
		transform.GetComponent<Renderer>().enabled = true;
		transform.GetComponent<Collider>().enabled = true;
		// The position must be set before ShootTrajectory, because the path's first point is read
		// from transform.position.
		transform.position = position;
		m_force = force;
		ShootTrajectory(height, m_force);
	}
	public GameObject FalseGameObject;
	public void ShootTrajectory(float height, float force){
		FalseGameObject.transform.position = transform.position;
		Vector3 euler = new Vector3(0, 90, 0);
		euler.Normalize();
		FalseGameObject.transform.eulerAngles = euler;
		// Parenting and zeroing the local position make the ball follow the helper, which is what
		// iTween moves.
		transform.parent = FalseGameObject.transform;
		transform.localPosition = Vector3.zero;
		Vector3 playerPosition = MyPlayer.instance.transform.position;
		// The path ends at the player's position at launch time. For height 0.5 the middle point
		// sits 5 units above the player and 4 units back in x, and the flight takes 3 s.
		Vector3[] path = new Vector3[]{
			new Vector3(transform.position.x, transform.position.y, transform.position.z),
			new Vector3(playerPosition.x-4, playerPosition.y + 10*height, playerPosition.z),
			new Vector3(playerPosition.x, playerPosition.y, playerPosition.z)};

		iTween.MoveTo(FalseGameObject, iTween.Hash("path", path, "time", 6*height, "EaseType", "easeOutQuad", "onComplete", "fallDown", "orienttopath", true));
	}

	public void Deactivate(){
		iTween.Stop (FalseGameObject);
		// Unparenting stops later moves of the helper from dragging the hidden ball.
		transform.parent = null;
		Vector3 euler = new Vector3(0, 90, 0);
		transform.eulerAngles = euler;
		activated = false;
		m_lifetime = 0f;
		transform.GetComponent<Rigidbody>().useGravity = false;
		transform.GetComponent<Collider>().enabled =false;
		transform.GetComponent<Renderer>().enabled = false;
	}
	// Use this for initialization
	void Start () {
		FalseGameObject = new GameObject ();
	}
	
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused) return;
		if (activated == false) return;

		// Time counts only while unpaused and active. A path longer than 5 s (height above about
		// 0.83) is cut off here.
		m_lifetime += Time.deltaTime;
		if(m_lifetime>5.0f){
			m_lifetime = 0.0f;
			Deactivate();
		}
	}

	void OnTriggerEnter(Collider other){
		print ("tag:" + other.gameObject.tag);
		if (other.gameObject.tag == "Player") {
			print ("tag:" + other.gameObject.tag);
			if (activated == true) {
				MyPlayer.instance.Hit(HitDamage);
				ParticleSystem particle = (ParticleSystem)Instantiate (hitParticle, Vector3.zero, Quaternion.identity);
				particle.transform.position = transform.position;
				Deactivate ();
			}	
		}
		if (other.gameObject.tag == "Bullet") {		
			ParticleSystem particle = (ParticleSystem)Instantiate (hitParticle, Vector3.zero, Quaternion.identity);
			particle.transform.position = transform.position;
			Deactivate();
		}

	}
}
