using UnityEngine;

/// <summary>
/// Picks a random loading hint, shows it localized, then loads scene index 1 after two seconds.
/// </summary>
public class LoadingTextss : MonoBehaviour
{
	public string[] LoadingTexts;
	public Texture2D LoadingScreen;
	public Texture2D LoadingScreenDemo;
	
	void Start()
	{
		// QuitWasOK defaults to 1, so a first run never counts as a crash; MainLoop sets it to 0
		// while running and back to 1 on pause or quit.
		if (PlayerPrefs.GetInt("QuitWasOK", 1) == 0)
		{
			//nie zamkniete poprawnie
			int iErrorCount = PlayerPrefs.GetInt("ErrorCount");
			iErrorCount++;
			PlayerPrefs.SetInt("ErrorCount", iErrorCount);
			// Three or more consecutive unclean exits reach this check, but the branch takes no
			// action.
			if (PlayerPrefs.GetInt("ErrorCount") >= 3)
			{
			}
		}

		// Random.Range with int bounds excludes the upper bound, so any index is valid; an empty
		// LoadingTexts array gives index 0 and SetText then throws.
		SetText(UnityEngine.Random.Range(0, LoadingTexts.Length) );
		Invoke("LoadLevel", 2.0f);

	}
	
	void SetText(int nTextIndex)
	{
		string text = TSingleton<LocalizationManager>.singleton.GetText(LoadingTexts[nTextIndex]);
		// Stores the chosen localization key, not the translated text.
		PlayerPrefs.SetString("Loading Texts Los", LoadingTexts[nTextIndex] );
		this.GetComponent<TextMesh>().text = text;
	}
	
	void LoadLevel()
	{
		Application.LoadLevel(1);
	}
	
	
    /// <summary>
    /// Word-wraps text so no line exceeds width characters, preferring to break just after a
    /// separator character.
    /// </summary>
    string WrapTxt(string text, int width) 
    {       
        // broken into substrings to create that word wrap
        const string toSeparate = " ;:\n\t,.-()@#&?"; // characters to break at
        const string neverSeparateAfter = " \n\t"; // characters to NEVER break @, needed to skip removing space from cuts
        int len = text.Length;
        int pos = 0;
        int lastcut = 0;
        int cutpos = 0;
        
        int charcount = 0;
        string s = string.Empty;
        bool removenext = false;
        while (pos < len) 
        {
            string c = text.Substring(pos, 1);// get char we are looking at
            pos ++;
            charcount ++;
            
            // cutpos points one past the separator, so the separator stays on the current line.
            if (toSeparate.IndexOf(c) >= 0) {
                // we are looking at something that we can break at!
                cutpos = pos; // later when it is time to break, we do it here
                // For whitespace separators, removenext drops that character when the line is cut
                // so the next line does not start with a space.
                if (neverSeparateAfter.IndexOf(c) >= 0) { // should we strip the char for this break?
                    removenext = true;
                } else {
                    removenext = false;
                }
            }

            if(charcount > width) { // Time to break          

                // No separator since the last cut: force a hard break before the current
                // character. For example, with width 5 and "abcdefgh", the first line is "abcde".
                if (cutpos <= lastcut) 
                { // if a cut was not found skip to current position and force a cut
                    cutpos = pos -1;
                }

                if(s.Length > 0) { // append new line chars together
                    s += "\n";
                }
                if(removenext) { // if we have hit a blank or other strippable char skip it
                    s += text.Substring(lastcut, cutpos - lastcut - 1);
                } else { // append the text
                    s += text.Substring(lastcut, cutpos - lastcut);
                }
                
                // Rescanning resumes from the cut, so the characters after it are counted again
                // toward the next line.
                pos = cutpos; // skip our position to last cut
                lastcut = pos;
                charcount = 0;
                removenext = false;
            }
        }
        
        // Appends whatever remains after the last cut.
        if(lastcut < pos) 
        { // If more entries that width over, fix last few broken off
            if (cutpos <= lastcut) 
            {
                cutpos = pos;
            }
            if(s.Length > 0) 
            {
                s += "\n";
            }
            s += text.Substring(lastcut, pos - lastcut);
        }
        return s;
    }
}
