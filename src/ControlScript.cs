using UnityEngine;

/// <summary>
/// The player's controls; the tutorial's touch step turns movement on.
/// </summary>
public class ControlScript : MonoBehaviour
{
	public bool isMovementDisabled;
}
