/*
 * Orders start layers from None at 0; Enemies1 is 1 and the later members count up, so Special4 is
 * 8.
 */
using UnityEngine;

public enum StartLayerName  
{
	None=0,
	Enemies1=1,
	Special1,
	Enemies2,
	Special2,
	Enemies3,
	Special3,
	Enemies4,
	Special4,
	
}
