/*
 * A pooled projectile. Activate shows it, turns on its collider and gravity and launches it, while
 * Deactivate hides it and stops it taking hits. An active bullet hands itself back to
 * BulletManager after five unpaused seconds or on touching an Enemy or Destructible object, with
 * blood shown only for enemies.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public float m_damage;
	public float m_speed;
	public bool activated;
	public float m_force;
	public float m_lifetime;
	public ParticleSystem blood;
	public ParticleSystem subblood;

	void Awake () {
		// Bullets start inactive, so pool-created copies stay hidden until fired.
		Deactivate();
	}
	

	void Start () {
		blood.GetComponent<Renderer> ().sortingLayerName = "ParticlesLayer";
		subblood.GetComponent<Renderer> ().sortingLayerName = "ParticlesLayer";
	}
	
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused)
			return;
		if(!activated)
			return;
		m_lifetime += Time.deltaTime;
		if(m_lifetime > 5)
		{
			m_lifetime = 0;
			Deactivate();
			BulletManager.instance.DestroyBullet(this);
		}
	}

	public void Activate(Vector3 position, Vector3 direction, float force)
	{
		activated = true;
		transform.GetComponent<Renderer> ().enabled = true;
		transform.GetComponent<Collider> ().enabled = true;
		transform.GetComponent<Rigidbody> ().useGravity = true;
		transform.position = position;
		m_force = force;
		// Clearing velocity first stops a reused bullet from keeping its old motion; the push is
		// direction times 1600, so the length of direction sets launch speed.
		transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		transform.GetComponent<Rigidbody> ().AddForce (direction*1600.0f);
	}
	public void Deactivate()
	{
		activated = false;
		m_lifetime = 0;
		transform.GetComponent<Rigidbody> ().useGravity = false;
		transform.GetComponent<Collider> ().enabled = false;
		transform.GetComponent<Renderer> ().enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Destructible")
		{
			// This check stops a second overlapping trigger from returning the same bullet twice.
			if(activated)
			{
				Deactivate();
				// Unparenting leaves the blood effect at the hit point after the bullet is reused.
				blood.transform.parent = null;
				blood.transform.position = transform.position;
				if(other.gameObject.tag == "Enemy")
				{
					blood.Play();
				}
				BulletManager.instance.DestroyBullet(this);
			}
		}
	}
}
