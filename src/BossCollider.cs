using UnityEngine;

public class BossCollider : MonoBehaviour {

	public ParticleSystem hitParticle;
	public BossColliderType ColliderType;
	public Boss boss;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Bullet") {

			float damage = other.gameObject.transform.GetComponent<Bullet> ().m_damage;

			// While shielded, or on the ball part, a hit only shows a particle and deals no
			// damage.
			if (boss.blocked || ColliderType == BossColliderType.Ball) {
				gameObject.tag = "Destructible";
				ParticleSystem particle = (ParticleSystem)Instantiate (hitParticle, Vector3.zero, Quaternion.identity);
				particle.transform.parent = transform;
				particle.transform.localPosition = new Vector3(0,0.59f,2);
				particle.transform.GetComponent<Renderer> ().sortingLayerName = "Enemies3";
				particle.GetComponent<Renderer> ().sortingOrder = 5;
				return;
			}
			// A boss with no health left is dying or running out: further hits deal nothing.
			if (boss.healt <= 0)
				return;

			boss.gameObject.tag = "Enemy";
			// Reaching here means the guard is down, so damage is tripled. For example, a
			// 10-damage bullet removes 30.
			if (boss.blocked == false) {
				boss.healt -= 3*damage;
			} else {
				boss.healt -= damage;
			}

			boss.sHit.Play ();

			if (boss.healt > 0) {
				boss.anim.SetTrigger ("Hit");
			} else {
				boss.Die();
				GUIManager.instance.GUIZombiesKills++;
			}

		}
	}
}
