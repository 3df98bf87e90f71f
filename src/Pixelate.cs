using UnityEngine;

/// <summary>
/// Camera image effect that draws the view in blocks of pixelSizeX pixels. GameMaster and
/// changeScene step it between 20 and 1.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Custom/Pixelate")]
public class Pixelate : MonoBehaviour
{
	public Shader shader;
	private Material m_Material;

	[Range(1, 20)]
	public int pixelSizeX = 1;

	Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}

			return m_Material;
		}
	}

	void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	void OnDisable()
	{
		if (m_Material)
		{
			DestroyImmediate(m_Material);
		}
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		material.SetFloat("_PixelSizeX", pixelSizeX);

		Graphics.Blit(source, destination, material);
	}
}
