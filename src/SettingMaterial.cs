using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The setting of the scene: day or night, and the curved shader the world is drawn with.
/// </summary>
public class SettingMaterial : MonoBehaviour
{
	public static SettingMaterial instance;

	[SerializeField] private Shader curvedShader;
	[SerializeField] private bool night;
	private List<Material> temporalMaterials = new List<Material>();

	void Awake()
	{
		instance = this;
	}

	public void LoadTemporalMaterial(Material material)
	{
		material.shader = curvedShader;
		temporalMaterials.Add(material);
	}

	public bool IsNight()
	{
		return night;
	}
}
