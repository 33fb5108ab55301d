// Stand-in for NGUI's widgets: the text of a label and the texture of a UI texture.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}
