/*
 * Cycles the renderer's material through textures, one step every interval seconds. It restarts at
 * the first texture on each enable and stops when disabled.
 */
using UnityEngine;

public class TextureChanger : MonoBehaviour 
{
	public Texture[] textures;
	private bool reset;
	private int textureIndex;

	public float interval = 1f;

	public MeshRenderer render;

	void OnEnable()
	{
		textureIndex = 0;
		render.material.mainTexture = textures[0];
		InvokeRepeating("ChangeTexture", interval, interval);
	}

	void OnDisable()
	{
		CancelInvoke();
	}

	void ChangeTexture()
	{
		textureIndex++;
		// With 3 textures, the index runs 1, 2, then wraps to 0.
		if (textureIndex >= textures.Length)
		{
			textureIndex = 0;
		}

		render.material.mainTexture = textures[textureIndex];
	}
}
