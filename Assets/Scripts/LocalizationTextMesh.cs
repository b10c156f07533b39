using UnityEngine;

public class LocalizationTextMesh
{
	/// <summary>
	/// Sets the largest characterSize, at most fMaxSize, at which the text fits vBox.
	/// </summary>
	public static void UpdateCharacterSize(TextMesh COText, Vector2 vBox, float fMaxSize)
	{
		COText.characterSize = fMaxSize;
		Vector3 vSize = COText.renderer.bounds.size;
		float fScale = 1.0f;
		if (vSize.x > vBox.x)
			fScale = vBox.x / vSize.x;
		if (vSize.y * fScale > vBox.y)
			fScale = vBox.y / vSize.y;
		COText.characterSize = fMaxSize * fScale;
	}
}
