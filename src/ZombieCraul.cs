using UnityEngine;

/// <summary>
/// The crawler: while it crawls, jumpTimer counts up; past jumpDelay it leaps jumpDistance forward
/// and the timer starts again. A head hit resets the timer, putting the leap off.
/// </summary>
public class ZombieCraul : ZombieBasic {

	public float jumpTimer;
	public float jumpDelay = 3f;
	public float jumpDistance = 1.5f;
	public float jumpTime = 0.5f;

	protected override void Update () {
		base.Update ();
		if (PuseButton.instance.GamePoused) return;
		if (Died || attacking) return;
		jumpTimer += Time.deltaTime;
		if (jumpTimer > jumpDelay) {
			jumpTimer = 0;
			ChangeStateMachine (2);
			transform.position = transform.position + Vector3.right * jumpDistance;
			Invoke ("Land", jumpTime);
		}
	}

	void Land(){
		if (Died || attacking) return;
		Walk ();
	}
}
