/*
 * Keeps one language's texts in a dictionary. The constructor loads English without raising the
 * event, while LoadLanguage reloads and then notifies listeners. Lookups of an unknown key log a
 * warning and return the key itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts of one language, from Resources/Localization/[language].txt, a "KEY=text" a line.
/// </summary>
public class LocalizationManager
{
	public enum ELanguageID
	{
		English,
		Polish,
	}

	public static event System.Action<ELanguageID> EventNewLanguageLoaded;

	public LocalizationManager()
	{
		ReadTexts(ELanguageID.English);
	}

	public void LoadLanguage(ELanguageID eLanguageID)
	{
		ReadTexts(eLanguageID);
		if (EventNewLanguageLoaded != null)
			EventNewLanguageLoaded(eLanguageID);
	}

	void ReadTexts(ELanguageID eLanguageID)
	{
		// The enum name picks the file, so Polish loads Resources "Localization/Polish".
		TextAsset data = (TextAsset)Resources.Load("Localization/" + eLanguageID);
		m_vTexts.Clear();
		foreach (string strLine in data.text.Split('\n'))
		{
			int nSplit = strLine.IndexOf('=');
			// Lines with no '=' or starting with it are skipped, a repeated key keeps its last
			// text, and only the first '=' splits, so "A=b=c" maps A to "b=c".
			if (nSplit > 0)
				m_vTexts[strLine.Substring(0, nSplit)] = strLine.Substring(nSplit + 1).TrimEnd('\r');
		}
	}

	public string GetText(string strKey)
	{
		string strText;
		if (m_vTexts.TryGetValue(strKey, out strText))
			return strText;

		Debug.LogWarning("LocalizationManager -> no text for " + strKey);
		return strKey;
	}

	private Dictionary<string, string> m_vTexts = new Dictionary<string, string>();
}
