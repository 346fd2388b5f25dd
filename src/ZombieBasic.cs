using UnityEngine;

/// <summary>
/// A pooled zombie: walks to the player, attacks until killed, then pops its coin and goes back to
/// EnemiesManager after its death animation.
/// </summary>
public class ZombieBasic : MonoBehaviour {

	public EnemyType type;
	public Animator anim;
	public float healt;
	public int initialHealth;
	public float walkSpeed;
	public float attackDistance = 2f;
	public float dieDelay = 1.5f;
	public bool attacking;
	public bool Died;
	public EnemyCollider[] colliders;
	public ZombieSounds sounds;
	public ParticleSystem headshotParticle;
	public Coin coin;

	/// <summary>
	/// A disabled (pooled) zombie gets no Update.
	/// Animator State values: 0 walk, 1 attack, 2 jump, 3 headshot death, 4 death.
	/// </summary>
	protected virtual void Update () {
		if (PuseButton.instance.GamePoused) return;
		if (Died || attacking) return;
		// Like the boss, it walks right at walkSpeed plus the scroll speed.
		Vector3 position = transform.position + Vector3.right * Time.deltaTime * walkSpeed + Vector3.right * Time.deltaTime * BackgroundManager.instance.scrollSpeed;
		transform.position = position;
		if (transform.position.x > MyPlayer.instance.transform.position.x - attackDistance) {
			Attack ();
		}
	}

	void Attack(){
		attacking = true;
		EnemiesManager.instance.Attackers.Add (this);
		MyPlayer.instance.Attack ();
		ChangeStateMachine (1);
	}

	/// <summary>
	/// A coin still out from an earlier death is left to finish (it is destroyed then), and a fresh
	/// one waits on the zombie, so each death pops its coin from the zombie.
	/// </summary>
	public void Enable(){
		if (coin.poped) {
			Coin spare = (Coin)Instantiate (coin, transform.position, Quaternion.identity);
			coin.CoinParent = null;
			coin = spare;
			coin.Reset ();
		}
		healt = initialHealth;
		attacking = false;
		Died = false;
		enabled = true;
		GetComponent<Renderer> ().enabled = true;
		SetColliders (true);
	}

	public void Disable(){
		enabled = false;
		GetComponent<Renderer> ().enabled = false;
		SetColliders (false);
	}

	void SetColliders(bool on){
		foreach (EnemyCollider part in colliders) {
			part.GetComponent<Collider> ().enabled = on;
		}
	}

	public void Walk(){
		ChangeStateMachine (0);
	}

	public void SetSoritngLayer(string layerName){
		GetComponent<Renderer> ().sortingLayerName = layerName;
		coin.SetLayer (layerName);
	}

	public void ChangeStateMachine(int state){
		anim.SetInteger ("State", state);
	}

	/// <summary>
	/// The colliders go off at once so no further hit lands; the zombie goes back to its pool after
	/// dieDelay, when the death animation has played.
	/// </summary>
	public void Die(){
		Died = true;
		attacking = false;
		EnemiesManager.instance.Attackers.Remove (this);
		SetColliders (false);
		coin.PopCoin ();
		Invoke ("BackToPool", dieDelay);
	}

	void BackToPool(){
		Disable ();
		EnemiesManager.instance.DestroyEnemy (this, type);
	}
}
