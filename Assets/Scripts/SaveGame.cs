using UnityEngine;

/// <summary>
/// What the game keeps between runs, in PlayerPrefs. Points go through IDiCloudEventListener, so the
/// cloud merge and the points are one value.
/// </summary>
public class SaveGame : MonoBehaviour
{
	public static SaveGame instance;

	// 0 during the first launch only.
	public static int FirstTime { get { return m_nFirstTime; } }
	public static int DataYear { get { return PlayerPrefs.GetInt("DataYear"); } set { PlayerPrefs.SetInt("DataYear", value); } }
	public static int DataMonth { get { return PlayerPrefs.GetInt("DataMonth"); } set { PlayerPrefs.SetInt("DataMonth", value); } }
	public static int DataDay { get { return PlayerPrefs.GetInt("DataDay"); } set { PlayerPrefs.SetInt("DataDay", value); } }
	public static int DataHour { get { return PlayerPrefs.GetInt("DataHour"); } set { PlayerPrefs.SetInt("DataHour", value); } }
	public static int DataMinute { get { return PlayerPrefs.GetInt("DataMinute"); } set { PlayerPrefs.SetInt("DataMinute", value); } }
	public static int MinutOdWlaczenia { get { return PlayerPrefs.GetInt("MinutOdWlaczenia"); } set { PlayerPrefs.SetInt("MinutOdWlaczenia", value); } }
	public static int SelectedTheme { get { return PlayerPrefs.GetInt("SelectedTheme"); } set { PlayerPrefs.SetInt("SelectedTheme", value); } }
	public static int HungerMinutes { get { return PlayerPrefs.GetInt("HungerMinutes"); } set { PlayerPrefs.SetInt("HungerMinutes", value); } }
	public static int ExtraPoints { get { return PlayerPrefs.GetInt("ExtraPoints"); } set { PlayerPrefs.SetInt("ExtraPoints", value); } }
	public static int ThemeEnabled { get { return PlayerPrefs.GetInt("ThemeEnabled"); } set { PlayerPrefs.SetInt("ThemeEnabled", value); } }
	public static int StandbyText { get { return PlayerPrefs.GetInt("StandbyText"); } set { PlayerPrefs.SetInt("StandbyText", value); } }

	public static int Points
	{
		get
		{
			if (!m_bPointsRead)
				RefreshPoints();
			return m_nPoints;
		}
		set
		{
			m_nPoints = value;
			IDiCloudEventListener.SetInt("Points", value);
		}
	}

	/// <summary>
	/// Reads Points again, after the cloud merged a value into it.
	/// </summary>
	public static void RefreshPoints()
	{
		m_nPoints = IDiCloudEventListener.GetInt("Points", 0);
		m_bPointsRead = true;
	}

	#region MONO_BEHAVIOUR
	void Awake()
	{
		instance = this;
		m_nFirstTime = PlayerPrefs.GetInt("FirstTime", 0);
		PlayerPrefs.SetInt("FirstTime", 1);
		RefreshPoints();
	}
	#endregion

	/// <summary>
	/// The fish's mood from its hunger, on MainLoop's tiers: up to 2 days Normal, up to 5 Agressive.
	/// </summary>
	public eFishMood getFishMood()
	{
		if (HungerMinutes <= 2880)
			return eFishMood.Normal;
		if (HungerMinutes <= 7200)
			return eFishMood.Agressive;
		return eFishMood.Depressed;
	}

	static int m_nFirstTime;
	static int m_nPoints;
	static bool m_bPointsRead;
}
