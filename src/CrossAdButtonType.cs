/*
 * Names four button kinds, valued 0 to 3 in declaration order.
 */
using UnityEngine;

public enum CrossAdButtonType{
	
	Quit,
	Cancel,
	Rate,
	AdGame
}
