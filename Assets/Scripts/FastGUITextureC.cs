/*
 * UpdateUVs copies UvStart into the material's texture offset; changing UvStart alone shows
 * nothing.
 */
using UnityEngine;

public class FastGUITextureC : MonoBehaviour
{
	public Vector2 UvStart;

	public void UpdateUVs()
	{
		renderer.material.mainTextureOffset = UvStart;
	}
}
