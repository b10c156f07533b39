using UnityEngine;

/// <summary>
/// A GUI quad of the size Wymiary, showing its texture from UvStart.
/// </summary>
public class BorderedGUI : MonoBehaviour
{
	public Vector2 Wymiary = new Vector2(1, 1);
	public Vector2 UvStart;

	#region MONO_BEHAVIOUR
	void Update()
	{
		transform.localScale = new Vector3(Wymiary.x, Wymiary.y, transform.localScale.z);
	}
	#endregion

	public void UpdateUVs()
	{
		renderer.material.mainTextureOffset = UvStart;
	}
}
