using UnityEngine;

/// <summary>
/// The player's car: its lights and its pilot.
/// </summary>
public class Controller : MonoBehaviour
{
	// Blink times of the headlights in the main menu, in seconds.
	public float headLightsOn = 1.0f;
	public float headLightsOff = 0.5f;

	[SerializeField] private GameObject policeLights;
	[SerializeField] private GameObject headLights;
	[SerializeField] private GameObject pilot;

	public void TurnPoliceLightsOn()
	{
		policeLights.SetActive(true);
	}

	public void TurnPoliceLightsOff()
	{
		policeLights.SetActive(false);
	}

	public void TurnHeadLightsOn()
	{
		headLights.SetActive(true);
	}

	public void TurnHeadLightsOff()
	{
		headLights.SetActive(false);
	}

	public void EnablePilot()
	{
		pilot.SetActive(true);
	}

	public void DisablePilot()
	{
		pilot.SetActive(false);
	}
}
