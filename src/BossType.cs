/*
 * Lists four boss kinds, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

public enum BossType{
	Tusk,
	Kaczor,
	Macierewicz,
	Kopacz
}
