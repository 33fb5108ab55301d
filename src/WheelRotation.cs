using UnityEngine;

/// <summary>
/// Turns a wheel about its axle while rotation is on; speed is in turns per second.
/// </summary>
public class WheelRotation : MonoBehaviour
{
	private bool rotating;
	private float speed;

	public void EnableRotation(float speed)
	{
		this.speed = speed;
		rotating = true;
	}

	public void DisableRotation()
	{
		rotating = false;
	}

	void Update()
	{
		if (rotating)
			transform.localRotation = transform.localRotation * Quaternion.Euler(speed * 360 * Time.deltaTime, 0, 0);
	}
}
