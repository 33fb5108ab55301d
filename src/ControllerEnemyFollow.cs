using UnityEngine;

/// <summary>
/// The police car that follows the player.
/// </summary>
public class ControllerEnemyFollow : MonoBehaviour
{
	[SerializeField] private GameObject headLights;

	public void TurnHeadLightsOn()
	{
		headLights.SetActive(true);
	}

	public void TurnHeadLightsOff()
	{
		headLights.SetActive(false);
	}
}
