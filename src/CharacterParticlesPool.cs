using UnityEngine;

/// <summary>
/// The particle effects of the player's car.
/// </summary>
public class CharacterParticlesPool : MonoBehaviour
{
	public static CharacterParticlesPool Instance { get; private set; }

	[SerializeField] private GameObject[] particles;

	void Awake()
	{
		Instance = this;
	}

	public void ResetPool()
	{
		foreach (GameObject particle in particles)
			particle.SetActive(false);
	}
}
