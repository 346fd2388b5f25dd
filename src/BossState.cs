/*
 * Lists four boss states; Disabled is 0, so an unset field holds it.
 */
using UnityEngine;

public enum BossState{
	Disabled,
	SceneEnter,
	OnPosition,
	RunOut
}
