/*
 * A boss that walks in once the scrolled distance passes a threshold, then stays on position
 * cycling attack states on a timer until its health, lowered by BossCollider, reaches zero. Die
 * plays the death animation, then RunOut moves it off screen and allows the next spawn.
 * ChangeStateMachine drives the Animator integer "State" and acts only on a change. Entering state
 * 2 schedules Attack, which hides the held ball and launches the BallScript projectile from its
 * position.
 */
using UnityEngine;


public class Boss : MonoBehaviour {

	public BossType bossType;

	public bool enabled = true;
	public Animator anim;
	public EnemyType type;
	public bool blocked = true;
	public float healt;
	public int State;
	public int initialHealth;
	public float walkSpeed;
	public GameObject[] bodyParts;
	public bool Walking;
	public bool Slowed;
	public bool Died;
	public bool attacking;
	public EnemyCollider[] colliders;
	public ParticleSystem headshotParticle;	
	public Coin coin;
	public float BlockTimer = 20;
	public float AttackTimer= 2;
	public float BlockingTimer;
	public float BossSpawntimer = 10f;
	public BallScript BallBullet;
	public GameObject BallToHide;
	public Vector3 m_aimDirection;
	public int m_attack_state;
	public float DistanceStart;
	public float DistanceInterval;
	public float DistanceEnable;
	public bool spawned = false;
	public int SpawnCount;

	public AudioSource sAttack;
	public AudioSource sHit;
	public AudioSource sJel;
	public AudioSource sDie;
	public BossState bossState;

	// Use this for initialization
	void Start () {
		DistanceEnable = DistanceStart;
	}

	void SpawnBoss(){
		bossState = BossState.SceneEnter;
		healt = initialHealth;
		spawned = true;
		blocked = false;
	}
	// Update is called once per frame
	void Update () {
		if (PuseButton.instance.GamePoused) return;
		if (MyPlayer.instance.attacked == false && MyPlayer.instance.m_controled == true && spawned == false) {
			// The threshold grows with each spawn: with DistanceStart 100 and DistanceInterval 50,
			// bosses appear at 100, 150, 200.
			DistanceEnable = DistanceStart + SpawnCount*DistanceInterval;
			if (BackgroundManager.instance.distance > DistanceEnable) {
				SpawnBoss ();
				SpawnCount++;
			}
		}

		switch (bossState) {

		case BossState.SceneEnter:
			ChangeStateMachine (3);
			// Walking speed adds the scroll speed so the boss advances against the moving
			// background until x passes -4.
			Vector3 position = transform.position + Vector3.right * Time.deltaTime * walkSpeed + Vector3.right * Time.deltaTime * BackgroundManager.instance.scrollSpeed;
			transform.position = position;
			if( transform.position.x > -4){
				bossState = BossState.OnPosition;
				ChangeStateMachine(0);
				m_attack_state =0;
				AttackTimer =5.0f;
			}
			break;

		case BossState.OnPosition:
			// With no health left the attack cycle halts, while Die and RunOut take over.
			if(healt<=0) return;
			BackgroundManager.instance.StopMove();
			MyPlayer.instance.bossFight=true;
			AttackTimer -= Time.deltaTime;
			if( AttackTimer <0){
				if( m_attack_state >=3 ) {
					m_attack_state = 0;
				}

				// The switch in ChangeAttackState reads the field after this post-increment, so
				// successive expiries run cases 1, 2, 3, then 1 again after the wrap.
				ChangeAttackState(m_attack_state++);
			}
			break;
		case BossState.RunOut:
			MyPlayer.instance.bossFight =false;
			position = transform.position - Vector3.right * Time.deltaTime * 2f*walkSpeed + Vector3.right * Time.deltaTime * BackgroundManager.instance.scrollSpeed;
			transform.position = position;
			if(transform.position.x < -30){
				bossState = BossState.Disabled;
			}
			break;
		case BossState.Disabled:
			break;
		default:
			break;
		}



	}

	/// <summary>
	/// blocked is read by BossCollider: while true, bullet hits only spawn a particle. Case 3
	/// enters animation state 2, which schedules Attack, and sets a short 1 s wait.
	/// </summary>
	public void ChangeAttackState(int attack_state){
		switch (m_attack_state) {
		case 0:
			AttackTimer = 5.0f;
			blocked =false;
			ChangeStateMachine(0);
			break;
		case 1:
			AttackTimer = 5.0f;
			blocked = true;
			ChangeStateMachine(1);
			sJel.Play();
			break;
		case 2:
			AttackTimer = 5.0f;	
			blocked = false;
			ChangeStateMachine(0);
			break;
		case 3:
			AttackTimer = 1.0f;
			blocked = false;
			ChangeStateMachine(2);
			break;

		}
			

	}

	public void Block(){
	
	}

	public void Die(){
		ChangeStateMachine (4);
		Invoke ("RunOut", 1.5f);
		sDie.Play ();
	}

	/// <summary>
	/// Clearing spawned lets Update's spawn check run again.
	/// </summary>
	public void RunOut(){
		bossState = BossState.RunOut;
		spawned = false;
		Invoke ("CanBeSpawned", 3);
	}

	public void CanBeSpawned(){
		Died = true;
	}


	public void HideBall(){
		BallToHide.transform.GetComponent<Renderer>().enabled =false;
	}

	public void ShowBall(){
		BallToHide.transform.GetComponent<Renderer>().enabled =true;
	}

	/// <summary>
	/// The early return means repeating a state neither resets the Animator nor schedules another
	/// attack.
	/// </summary>
	public void ChangeStateMachine(int state){
		if (State == state)
			return;
		anim.SetInteger ("State", state);
		State = state;

		switch (state) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			AttackDelay();
			break;
		case 3:
			break;
		case 4:
			break;
		default:
			break;

		}
	}

	/// <summary>
	/// The delay lets the throw animation play before the ball leaves. Two boss types use 0.4 s;
	/// all others use 0.8 s.
	/// </summary>
	public void AttackDelay(){
		switch (bossType) {
		case BossType.Tusk:
			Invoke ("Attack", 0.8f);
			break;
		case BossType.Kaczor:
			Invoke ("Attack", 0.8f);
			break;
		case BossType.Macierewicz:
			Invoke ("Attack", 0.4f);
			break;
		case BossType.Kopacz:
			Invoke ("Attack", 0.4f);
			break;
		default:
			Invoke ("Attack", 0.8f);
			break;
		}
	}

	public void Attack(){
		// The integer overload excludes its maximum, so this is 2 or 3.
		float speed = Random.Range (2, 4);
		float force = Random.Range (0.2f, 1f);
		float height = Random.Range (0.2f, 1f);
		m_aimDirection = MyPlayer.instance.transform.position + Vector3.up*speed - BallToHide.transform.position;
		m_aimDirection.Normalize ();
		HideBall ();
		sAttack.Play ();
		// The ball in hand stays hidden for 1 s while the projectile copy flies.
		Invoke ("ShowBall", 1f);
		// height in 0.2–1 gives a flight time of 1.2–6 s in BallScript.
		BallBullet.Activate (BallToHide.transform.position, height, force);

	}
}
