/*
 * Awake publishes this manager as Instance, and FollowerEnemy exposes the follower set from the
 * scene.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public static EnemyManager Instance { get; private set; }

	[SerializeField] private ControllerEnemyFollow followerEnemy;

	public ControllerEnemyFollow FollowerEnemy
	{
		get { return followerEnemy; }
	}

	void Awake()
	{
		Instance = this;
	}
}
