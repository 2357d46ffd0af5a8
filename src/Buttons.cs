/*
 * Holds input axis name prefixes; PlayerController appends a player number, giving names such as
 * Horizontal1.
 */
using UnityEngine;

public class Buttons {
	public static readonly string vertical = "Vertical";
	public static readonly string horizontal = "Horizontal";
	public static readonly string accelerate = "Accelerate";
	public static readonly string decelerate = "Decelerate";
}
