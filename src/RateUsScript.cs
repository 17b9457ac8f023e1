using UnityEngine;

/// <summary>
/// The rate-us dialog; both of its buttons close it.
/// </summary>
public class RateUsScript : MonoBehaviour
{
	void OnRatePressed()
	{
		PreferenceManager.HasRatedUs = true;
		gameObject.SetActive(false);
	}

	void OnLaterPressed()
	{
		gameObject.SetActive(false);
	}
}
