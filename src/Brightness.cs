/*
 * Brightens or darkens each rendered frame by passing a brightness factor as _Brightness to a
 * material built on first use from the assigned shader, then blitting the image through it. The
 * factor starts at 1 and is replaced by the saved player preference when one exists.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Custom/Brightness Effect")]
public class Brightness : MonoBehaviour
{
	float savedBrightness;
	public Shader shaderDerp;
	private Material m_Material;

	[Range(0.5f, 1.5f)]
	public float brightness = 1.0f;
	
	Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(shaderDerp);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}

			return m_Material;
		}
	}
	
	// Start is called just before any of the Update methods is called the first time.
	void Start()
	{
		brightness = 1.0f;
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		if (!shaderDerp || !shaderDerp.isSupported)
			enabled = false;

		// A missing key reads as 0, so zero means nothing was saved and the factor stays at 1.0.
		savedBrightness = PlayerPrefs.GetFloat("brightnessSliderState");
		if(savedBrightness != 0)
		{
			brightness = savedBrightness;
		}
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
		
		material.SetFloat("_Brightness", brightness);
		
		Graphics.Blit(source, destination, material);
	}
	
}
