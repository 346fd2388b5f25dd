/*
 * Lists six enemy kinds; the values count up from Normal at 0 to Shaggy at 5.
 */
using UnityEngine;

public enum EnemyType{
	Normal,
	
	Musle,
	
	Croul,
	
	Zombird,
	
	Boss,

	Shaggy
}
