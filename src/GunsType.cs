/*
 * Lists six gun kinds from Pistol at 0 to Wipler at 5; the trailing comma compiles.
 */
using UnityEngine;

public enum GunsType{
	Pistol,
	TommyGun,
	Shootgun,
	AK47,
	UZI,
	Wipler,
}
