using UnityEngine;

/// <summary>
/// The body of an enemy. GunHanddle's shot marks it killed, and a killed rocket man's Weapon
/// stops firing.
/// </summary>
public class Hit_Body : MonoBehaviour {
	public bool killed;
}
