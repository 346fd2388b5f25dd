/*
 * Names three collider kinds on a boss, numbered 0 to 2 in order.
 */
using UnityEngine;

public enum BossColliderType{
		
	Head,
	Body,
	Ball
}
