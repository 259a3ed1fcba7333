/*
 * Holds one static, writable power-up name that starts as "Fireball".
 */
using UnityEngine;

public class PowerUpLastSelected{
	public static string PowerUpName = "Fireball";
}
