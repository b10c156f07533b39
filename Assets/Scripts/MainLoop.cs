/*
 * Grants points for elapsed real time. On startup and on each resume it reads the saved date,
 * works out the minutes since then, adds points for that gap and re-stamps the date; during play,
 * Update checks every ten minutes and adds points scaled by the fish mood. It also tracks clean
 * exits through the QuitWasOK and ErrorCount preferences, schedules Android reminders on pause,
 * converts pending extra points in LateUpdate and sends save data to the cloud when points may
 * have changed.
 */
using UnityEngine;

public class MainLoop : MonoBehaviour
{
	#region SIGNALS
	// zdarzenia //
	public static event System.Action EventOnApplicationStart;
	/// <summary>
	/// Raised only from updatePunkty, with the new total.
	/// </summary>
	public static event System.Action<int> EventNumPointsChanged;
	public static event System.Action<eFishMood> EventOnApplicationResume;
	#endregion

	#region MONO_BEHAVIOUR
	void Awake()
	{
		EtceteraAndroid.cancelAllNotifications();

		// Set to 0 while running and to 1 on quit or pause, so LoadingTextss can count launches
		// that followed an unclean exit.
		PlayerPrefs.SetInt("QuitWasOK", 0);
		FlurryWrapper.logEvent("Start Game");
		FlurryWrapper.logEvent("Enter Game", true);
	}


	void Start()
	{
		// On first run the saved date is set to now, so the first gap is zero minutes.
		if (SaveGame.FirstTime == 0)
		{
			System.DateTime local_time = System.DateTime.Now;
			SaveGame.DataYear = local_time.Year;
			SaveGame.DataMonth = local_time.Month;
			SaveGame.DataDay = local_time.Day;
			SaveGame.DataHour = local_time.Hour;
			SaveGame.DataMinute = local_time.Minute;
			SaveGame.MinutOdWlaczenia = -1;
		}
        UpdatePointsOnAwake();

		if (EventOnApplicationStart != null)
		{
			EventOnApplicationStart();
		}
	}
	#endregion

	#region MAIN_LOOP_FUNCTIONALLITY
	int minutOdOstatniegoWlaczenia()
	{
		int saved_year = SaveGame.DataYear;
		int saved_month = SaveGame.DataMonth;
		int saved_day = SaveGame.DataDay;
		int saved_hour = SaveGame.DataHour;
		int saved_minute = SaveGame.DataMinute;

		System.DateTime saved_datetime;
		// A year of 0 or less means no saved date and gives a gap of zero; seconds are dropped,
		// and a clock set back yields a negative result.
		if (saved_year > 0)
			saved_datetime = new System.DateTime(saved_year, saved_month, saved_day, saved_hour, saved_minute, 0);
		else
			saved_datetime = System.DateTime.Now;
	
		System.TimeSpan difference = System.DateTime.Now.Subtract(saved_datetime);

		return (int)difference.TotalMinutes;
	}

	// szacuje ile czasu rybka spedzila wlaczona wzgledem jej wyglodzenia oraz nastroju. Na jej podstawie szacuje nastroj oraz stan przywiezania do siebie w momencie wczytywania sceny.
	eFishMood UpdatePointsOnAwake()
	{

		m_nMinutesSinceLastTurnOn = minutOdOstatniegoWlaczenia();
		if (m_nMinutesSinceLastTurnOn < 0)
			m_nMinutesSinceLastTurnOn = 0;
		SaveGame.MinutOdWlaczenia = m_nMinutesSinceLastTurnOn;
		if (m_nMinutesSinceLastTurnOn > 0)
		{

			// Theme 0 pays in tiers by total hunger minutes: up to 2880 earn a point per 10
			// minutes, up to 7200 one per 20, beyond that one per 100. Example: hunger 2000 and
			// 6000 minutes away give 880 minutes for 88 points, 4320 for 216 and 800 for 8, 312 in
			// all, leaving hunger at 8000.
			if(SaveGame.SelectedTheme == 0)
			{
				if (SaveGame.Points >= 1 && Tutorial.instance.isTutorial() == false)
				{
					int iAddPoints = 0;
					if (SaveGame.HungerMinutes <= 2880 & m_nMinutesSinceLastTurnOn > 0)
					{
						int minut = Mathf.Clamp(m_nMinutesSinceLastTurnOn, 0, 2880 - SaveGame.HungerMinutes);
						SaveGame.HungerMinutes += minut;

						// Each tier divides separately, so leftover minutes below a tier's rate
						// are lost.
						SaveGame.Points += minut / 10;
						iAddPoints += minut / 10;
						m_nMinutesSinceLastTurnOn -= minut;
					}
	
					if (SaveGame.HungerMinutes <= 7200 && m_nMinutesSinceLastTurnOn > 0)
					{
						int minut = Mathf.Clamp(m_nMinutesSinceLastTurnOn, 0, 7200 - SaveGame.HungerMinutes);
						SaveGame.HungerMinutes += minut;

						SaveGame.Points += minut / 20;
						iAddPoints += minut / 20;
						m_nMinutesSinceLastTurnOn -= minut;
					}
	
					if (m_nMinutesSinceLastTurnOn > 0)
					{
						SaveGame.HungerMinutes += m_nMinutesSinceLastTurnOn;
						SaveGame.Points += m_nMinutesSinceLastTurnOn / 100;
						iAddPoints += m_nMinutesSinceLastTurnOn / 100;
					}
	
					if(iAddPoints > 0)
						GameMenu.instance.ShowPointsPopup(iAddPoints);
				}
			}
			else
			{
				// Other themes get a point per 100 minutes with no hunger, tutorial or popup
				// checks.
				SaveGame.Points += m_nMinutesSinceLastTurnOn / 100;
			}
            TSingleton<IDCloudManager>.singleton.SendDataToCloud();
		}

		// ustawia datę na aktualną
		System.DateTime currentDateTime = System.DateTime.Now;
		SaveGame.DataYear = currentDateTime.Year;
		SaveGame.DataMonth = currentDateTime.Month;
		SaveGame.DataDay = currentDateTime.Day;
		SaveGame.DataHour = currentDateTime.Hour;
		SaveGame.DataMinute = currentDateTime.Minute;
		

		m_fLastInterval = Time.time;

		eFishMood eFish = eFishMood.Normal;
		if (SaveGame.instance)
		{
			eFish = SaveGame.instance.getFishMood();
		}
		return eFish;
	}
	
	/// <summary>
	/// Runs from Update once ten minutes of play have passed. Depressed divides the gap by 10,
	/// Agressive and any other mood by 2; the result then earns a point per 10 minutes, e.g. 40
	/// minutes with Agressive gives 20, so 2 points.
	/// </summary>
	private void updatePunkty()
	{
	    m_nMinutesSinceLastTurnOn = minutOdOstatniegoWlaczenia();

	    if (m_nMinutesSinceLastTurnOn >= 10)
		{
			if (SaveGame.instance)
			{
				switch (SaveGame.instance.getFishMood())
				{
				case eFishMood.Depressed:
					// One point per 100 minutes, as past 5 days of hunger offline.
					m_nMinutesSinceLastTurnOn = m_nMinutesSinceLastTurnOn / 10;
					break;
				case eFishMood.Agressive:
					m_nMinutesSinceLastTurnOn = m_nMinutesSinceLastTurnOn / 2;
					break;
				case eFishMood.Normal:
					break;
				default:
					Debug.LogError("Nie jest obsluzony mood rybki");
					m_nMinutesSinceLastTurnOn = m_nMinutesSinceLastTurnOn / 2;
					break;
				}
			}
			// Points are added and the date re-stamped only when at least 10 scaled minutes
			// remain, Points is at least 1 and the tutorial is off, so a gap that earns nothing
			// keeps growing for the next check.
			if (m_nMinutesSinceLastTurnOn >= 10 && SaveGame.Points >= 1 && Tutorial.instance.isTutorial() == false)
			{
				SaveGame.Points += m_nMinutesSinceLastTurnOn / 10;
				if(SaveGame.SelectedTheme == 0)
					GameMenu.instance.ShowPointsPopup(m_nMinutesSinceLastTurnOn / 10);

				// ustawia datę na aktualną
				System.DateTime currentDateTime = System.DateTime.Now;
				SaveGame.DataYear = currentDateTime.Year;
				SaveGame.DataMonth = currentDateTime.Month;
				SaveGame.DataDay = currentDateTime.Day;
				SaveGame.DataHour = currentDateTime.Hour;
				SaveGame.DataMinute = currentDateTime.Minute;

				if (EventNumPointsChanged != null)
				{
					EventNumPointsChanged(SaveGame.Points);
				}
                TSingleton<IDCloudManager>.singleton.SendDataToCloud();
			}
			// Set whenever the raw gap reached 10 minutes; below that it stays, and Update calls
			// this again on the following frames.
			m_fLastInterval = Time.time;
		}
		// A negative gap means the clock went back; re-stamping to now restarts the count from
		// here.
		if(m_nMinutesSinceLastTurnOn < 0)
		{
			System.DateTime currentDateTime = System.DateTime.Now;
			SaveGame.DataYear = currentDateTime.Year;
			SaveGame.DataMonth = currentDateTime.Month;
			SaveGame.DataDay = currentDateTime.Day;
			SaveGame.DataHour = currentDateTime.Hour;
			SaveGame.DataMinute = currentDateTime.Minute;
		}
	}
	#endregion

	#region UPDATE
	void Update()
	{
		// ~milisekund / 1000 = sekund
		int iTime = (int)Time.time;
		// Fires once Time.time is 600 seconds past the last interval.
		if (iTime >= (int)(m_fLastInterval + 10 * 60))
		{
			updatePunkty();
		}
	}
	#endregion

	void LateUpdate()
	{
		if (SaveGame.ExtraPoints > 0)
		{
			// Each extra point is worth 5000, e.g. 2 pending give 10000; clearing the counter
			// grants them once.
			SaveGame.Points += 5000 * SaveGame.ExtraPoints;
			GameMenu.instance.ShowPointsPopup(5000 * SaveGame.ExtraPoints);
			SaveGame.ExtraPoints = 0;
            TSingleton<IDCloudManager>.singleton.SendDataToCloud();
		}
    }
	
	void OnApplicationQuit() 
	{
		PlayerPrefs.SetInt("QuitWasOK", 1);
		PlayerPrefs.SetInt("ErrorCount", 0);
	}
	
	void OnApplicationPause(bool pause)
	{
		// Going to the background schedules two reminders, 7 and 21 days ahead in seconds, and
		// saves their IDs so resume can cancel them.
		if (pause == true)
		{
			// zgłódź
			int iNotificationID = EtceteraAndroid.scheduleNotification(7 * 24 * 60 * 60, "iQuarium", TSingleton<LocalizationManager>.singleton.GetText("IQ_047"), string.Empty, string.Empty, -1);
			PlayerPrefs.SetInt("NotiIDStarving", iNotificationID);

			// śmierć
			iNotificationID = EtceteraAndroid.scheduleNotification(21 * 24 * 60 * 60, "iQuarium", TSingleton<LocalizationManager>.singleton.GetText("IQ_048"), string.Empty, string.Empty, -1);
			PlayerPrefs.SetInt("NotiIDDying", iNotificationID);
			
			FlurryWrapper.endTimedEvent("Enter Game");
			FlurryWrapper.logEvent("Left Game");
			PlayerPrefs.SetInt("QuitWasOK", 1);
			PlayerPrefs.SetInt("ErrorCount", 0);
		}
		else
		{
			if (PlayerPrefs.HasKey("NotiIDStarving"))
			{
				EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("NotiIDStarving", 0));
				PlayerPrefs.DeleteKey("NotiIDStarving");
			}
			if (PlayerPrefs.HasKey("NotiIDDying"))
			{
				EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("NotiIDDying", 0));
				PlayerPrefs.DeleteKey("NotiIDDying");
			}
			EtceteraAndroid.cancelAllNotifications();

			// wznowienie //
			PlayerPrefs.SetInt("QuitWasOK", 0);
			FlurryWrapper.logEvent("Enter Game", true);

            // Resume reruns the startup calculation for the time spent away and passes the
            // resulting mood to listeners.
            eFishMood eFish = UpdatePointsOnAwake();

			if (EventOnApplicationResume != null)
			{
				EventOnApplicationResume(eFish);
			}
		}
	}



	float m_fLastInterval;
	int m_nMinutesSinceLastTurnOn;
}
