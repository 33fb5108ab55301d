/*
 * Awake stores the controller in instace. Its four particle objects are set from the scene.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController instace;

	public GameObject billParticles;
	public GameObject roadParticles;
	public GameObject newspaperParticles;
	public GameObject dustParticles;

	void Awake()
	{
		instace = this;
	}
}
