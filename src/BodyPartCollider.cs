/*
 * Names the three body regions a collider can belong to, with Head as 0.
 */
using UnityEngine;

public enum BodyPartCollider{
	Head,
	Body,
	Legs
}
