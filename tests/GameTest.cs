/*
 * Gives every xunit test a fresh game, run one at a time because the host, PlayerPrefs and cloud
 * file are shared static state. The constructor clears them, leaves billing unpaid, sets a
 * portrait screen and captures console output into Log. Dispose resets the host and restores
 * standard output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game: no objects, no saved data, an empty cloud, billing unpaid.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		File.Delete(iCloudPrefsWrapper.FilePath);
		iCloudPrefsWrapper.Init();
		// Init marks the cloud available, so it is switched off after reading the empty file.
		iCloudPrefsWrapper.iCloudAvailable = false;
		StoreKitBinding.answerPaidForTest(false);
		Host.SetScreen(640, 1136);
		Scenes.Register();
		Console.SetOut(m_Log);
	}

	public void Dispose()
	{
		Host.Reset();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
	}

	protected string Log { get { return m_Log.ToString(); } }

	protected static T Find<T>()
	{
		// First throws when no object of type T exists.
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First();
	}

	// The tank after its first frame, with the saved time minutesAgo before now.
	protected static void LoadTank(int minutesAgo = 0, int points = 5, bool tutorialDone = true)
	{
		SetSavedTime(minutesAgo);
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("Points", points);
		if (tutorialDone)
			PlayerPrefs.SetInt("Tutorial eTutorialJedzenie", 1);
		Host.LoadLevel(1);
		Host.Step();
	}

	protected static void SetSavedTime(int minutesAgo)
	{
		// Only year through minute are stored, so seconds are dropped.
		DateTime t = DateTime.Now.AddMinutes(-minutesAgo);
		SaveGame.DataYear = t.Year;
		SaveGame.DataMonth = t.Month;
		SaveGame.DataDay = t.Day;
		SaveGame.DataHour = t.Hour;
		SaveGame.DataMinute = t.Minute;
	}

	protected static void Click(float x, float y)
	{
		Host.Press(x, y);
		Host.Release();
	}

	StringWriter m_Log = new StringWriter();
}
