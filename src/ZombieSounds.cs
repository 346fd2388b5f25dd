using UnityEngine;

/// <summary>
/// A zombie's hit and death sounds.
/// </summary>
public class ZombieSounds : MonoBehaviour {

	public AudioSource hit;
	public AudioSource die;

	public void PlayHit(){
		hit.Play ();
	}

	public void PlayDie(){
		die.Play ();
	}
}
