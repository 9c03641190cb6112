using UnityEngine;

/// <summary>
/// Sits on each card of a power-up container; StaticVariables.plugPowerUp binds its power-up.
/// </summary>
public class powerUpLogic : MonoBehaviour {

	public powerUp powerUpRef;
}
