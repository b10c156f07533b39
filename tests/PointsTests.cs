/*
 * Checks how points, hunger minutes and save data change as the game loads, runs, pauses and
 * resumes, and how the JavaVM calls report thread attachment. LoadTank and SetSavedTime set an
 * elapsed gap in minutes. The expected totals are the starting 5 points plus what that gap earns
 * at the rate set by hunger, theme and tutorial state. Pause and quit are checked through
 * PlayerPrefs flags and the pending-notification list. The last test destroys the VM and creates
 * it again so the shared state is restored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

public class PointsTests : GameTest
{
	[Fact]
	public void LoadingScreenCountsAnUncleanExitShowsAHintAndLoadsTheTank()
	{
		// A run whose quit was not marked OK makes the loading screen raise ErrorCount from 1 to
		// 2. When no flag exists, the next test shows the key is never created.
		PlayerPrefs.SetInt("QuitWasOK", 0);
		PlayerPrefs.SetInt("ErrorCount", 1);
		Host.LoadLevel(0);
		Host.Step();

		Assert.Equal(2, PlayerPrefs.GetInt("ErrorCount"));
		string strKey = PlayerPrefs.GetString("Loading Texts Los");
		Assert.StartsWith("IQ_05", strKey);
		string strText = Find<LoadingTextss>().GetComponent<TextMesh>().text;
		Assert.Equal(TSingleton<LocalizationManager>.singleton.GetText(strKey), strText);
		Assert.NotEqual(strKey, strText);
		// Level 1 must not be loaded at 1.9 seconds but must be by 2.1, which places the switch
		// between them.
		Host.Run(1.9f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Find<MainLoop>());
	}

	[Fact]
	public void AFirstRunCountsNoError()
	{
		Host.LoadLevel(0);
		Host.Step();
		Assert.False(PlayerPrefs.HasKey("ErrorCount"));
	}

	[Fact]
	public void OfflineTimeAtLaunchEarnsPointsAndIsSentToTheCloud()
	{
		PlayerPrefs.SetInt("CloudEnabled", 1);
		// The cloud file starts at 5 points. 600 offline minutes at zero hunger earn 600 / 10 =
		// 60, so the points and the file end at 65 and the popup shows +60.
		System.IO.File.WriteAllText(iCloudPrefsWrapper.FilePath, "Points=5\n");
		LoadTank(600);

		Assert.Equal(65, SaveGame.Points);
		Assert.Equal(600, SaveGame.HungerMinutes);
		Assert.Equal("+60", Find<GameMenu>()._PointsPopup.text);
		Assert.Equal(DateTime.Now.Minute, SaveGame.DataMinute);
		Assert.Contains("Points=65", System.IO.File.ReadAllText(iCloudPrefsWrapper.FilePath));
	}

	[Theory]
	[InlineData(2800, 200, 14, 3000)] // 80 minutes at 1 per 10, 120 at 1 per 20
	[InlineData(7100, 300, 7, 7400)] // 100 minutes at 1 per 20, 200 at 1 per 100
	public void HungerTiersSplitTheOfflineGap(int nHunger, int nMinutes, int nPoints, int nHungerAfter)
	{
		// Hunger grows by every offline minute, and the rate drops when a tier is crossed. In the
		// first row, 2800 + 80 = 2880 is where 1 per 10 gives way to 1 per 20, so 8 + 6 = 14. In
		// the second row, 7100 + 100 = 7200 is where 1 per 20 gives way to 1 per 100, so 5 + 2 =
		// 7.
		SaveGame.HungerMinutes = nHunger;
		LoadTank(nMinutes);
		Assert.Equal(5 + nPoints, SaveGame.Points);
		Assert.Equal(nHungerAfter, SaveGame.HungerMinutes);
	}

	[Fact]
	public void OtherThemesEarnOnePointPer100MinutesWithoutPopup()
	{
		// 600 minutes at 1 per 100 give 6 points, so 5 + 6 = 11, and hunger stays at 0 on this
		// theme.
		SaveGame.SelectedTheme = 1;
		LoadTank(600);
		Assert.Equal(11, SaveGame.Points);
		Assert.Equal(0, SaveGame.HungerMinutes);
		Assert.False(Find<GameMenu>()._PointsPopup.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(600, 0, true)] // no points yet
	[InlineData(600, 5, false)] // tutorial not done
	[InlineData(-600, 5, true)] // clock set back
	public void NothingIsCreditedWithoutPointsDuringTheTutorialOrForAClockSetBack(int nMinutes, int nPoints, bool bTutorialDone)
	{
		LoadTank(nMinutes, nPoints, bTutorialDone);
		Assert.Equal(nPoints, SaveGame.Points);
		Assert.False(Find<GameMenu>()._PointsPopup.gameObject.activeSelf);
		// The saved hour is still refreshed even when nothing is credited.
		Assert.Equal(DateTime.Now.Hour, SaveGame.DataHour);
	}

	[Fact]
	public void ResumeCreditsThePausedTime()
	{
		LoadTank();
		Host.Pause();
		// The 100 minutes set while paused are credited on resume at 1 per 10, giving 5 + 10 = 15.
		SetSavedTime(100);
		Host.Resume();
		Assert.Equal(15, SaveGame.Points);
	}

	[Theory]
	[InlineData(0, 30, 8)] // Normal: 30 minutes
	[InlineData(3000, 30, 6)] // Agressive: half of them
	[InlineData(8000, 1000, 15)] // Depressed: a tenth of them
	public void PointsWhilePlayingFollowTheMood(int nHunger, int nMinutes, int nPoints)
	{
		// While playing, counted minutes earn 1 point per 10. At hunger 0, 30 minutes give 3. At
		// 3000, half of 30 is 15 minutes, giving 1 point. At 8000, a tenth of 1000 is 100 minutes,
		// giving 10. The change event must fire once with the new total.
		LoadTank();
		SaveGame.HungerMinutes = nHunger;
		var vChanged = new List<int>();
		Action<int> handler = n => vChanged.Add(n);
		MainLoop.EventNumPointsChanged += handler;
		SetSavedTime(nMinutes);
		Host.Step(600.0f);
		MainLoop.EventNumPointsChanged -= handler;

		Assert.Equal(nPoints, SaveGame.Points);
		Assert.Equal(new[] { nPoints }, vChanged);
		Assert.Equal("+" + (nPoints - 5), Find<GameMenu>()._PointsPopup.text);
		Assert.Equal(DateTime.Now.Minute, SaveGame.DataMinute);
	}

	[Fact]
	public void TooFewMinutesWhilePlayingKeepTheSavedTime()
	{
		LoadTank();
		SaveGame.HungerMinutes = 3000;
		// At hunger 3000 only half of 15 minutes counts, which is under ten, so no point is earned
		// and the saved minute is left unchanged.
		SetSavedTime(15);
		int nMinute = SaveGame.DataMinute;
		Host.Step(600.0f);
		Assert.Equal(5, SaveGame.Points);
		Assert.Equal(nMinute, SaveGame.DataMinute);
	}

	[Fact]
	public void EachBoughtExtraPointAddsFiveThousandOnce()
	{
		LoadTank();
		SaveGame.ExtraPoints = 2;
		// Two steps check that the 2 extra points become 10000 only once and the counter is
		// cleared rather than counted again on the next frame.
		Host.Step();
		Host.Step();
		Assert.Equal(10005, SaveGame.Points);
		Assert.Equal(0, SaveGame.ExtraPoints);
		Assert.Equal("+10000", Find<GameMenu>()._PointsPopup.text);
	}

	[Fact]
	public void PauseSchedulesRemindersAndResumeCancelsThem()
	{
		LoadTank();
		Assert.Equal(0, PlayerPrefs.GetInt("QuitWasOK"));
		// A notification from elsewhere is pending too, which is why three are expected and why
		// emptying the list on resume removes it as well.
		EtceteraAndroid.scheduleNotification(60, "other", "", "", "", -1);
		Host.Pause();

		var vPending = EtceteraAndroid.pendingNotifications;
		Assert.Equal(3, vPending.Count);
		Assert.Contains("Your fish are hungry", vPending[PlayerPrefs.GetInt("NotiIDStarving")]);
		// 604800 s is seven days and 1814400 s is twenty-one days.
		Assert.EndsWith(" in 604800 s", vPending[PlayerPrefs.GetInt("NotiIDStarving")]);
		Assert.Contains("miss you badly", vPending[PlayerPrefs.GetInt("NotiIDDying")]);
		Assert.EndsWith(" in 1814400 s", vPending[PlayerPrefs.GetInt("NotiIDDying")]);
		Assert.Equal(1, PlayerPrefs.GetInt("QuitWasOK"));
		// Pausing also marks the quit as OK and resets ErrorCount to 0. Resuming clears the flag,
		// and quitting sets it again.
		Assert.Equal(0, PlayerPrefs.GetInt("ErrorCount", -1));
		Assert.Contains("Flurry event: Left Game", Log);

		Host.Resume();
		Assert.Empty(vPending);
		Assert.False(PlayerPrefs.HasKey("NotiIDStarving"));
		Assert.Equal(0, PlayerPrefs.GetInt("QuitWasOK"));
		Host.Quit();
		Assert.Equal(1, PlayerPrefs.GetInt("QuitWasOK"));
	}

	[Fact]
	public void TheFoodTutorialEndsTheTutorial()
	{
		LoadTank(600, 5, false);
		Assert.True(Tutorial.instance.isTutorial());
		// Buying in the food tutorial ends it, after which a 30-minute gap earns 3 points, as in
		// the normal mood case.
		Find<TutorialJedzenie>().OnShopEventBuy();

		Assert.Equal(1, SaveGame.ThemeEnabled);
		Assert.Equal(1, PlayerPrefs.GetInt("FoodTutorial"));
		Assert.Equal(6, SaveGame.StandbyText);
		Assert.False(Tutorial.instance.isTutorial());
		SetSavedTime(30);
		Host.Step(600.0f);
		Assert.Equal(8, SaveGame.Points);
	}

	[Fact]
	public void AndroidStuffSurvivesALevelLoadWithTheThreadAttached()
	{
		LoadTank();
		AndroidStuff COAndroid = AndroidStuff.instance;
		// AndroidStuff must outlive the level change that removes MainLoop, and the thread must
		// stay attached, so GetEnv returns 0.
		Host.LoadLevel(0);
		Assert.True(COAndroid);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(MainLoop)));
		Assert.Equal(0, JavaVM.GetEnv(JNI_VERSION_1_6));
	}

	[Fact]
	public void TheJavaVMKeepsEachThreadsAttachState()
	{
		var vStatus = new List<int>();
		var thread = new Thread(() =>
		{
			vStatus.Add(JavaVM.GetEnv(JNI_VERSION_1_6));
			vStatus.Add(JavaVM.AttachCurrentThread());
			vStatus.Add(JavaVM.GetEnv(JNI_VERSION_1_6));
			vStatus.Add(JavaVM.DetachCurrentThread());
			vStatus.Add(JavaVM.GetEnv(JNI_VERSION_1_6));
			vStatus.Add(JavaVM.GetEnv(0x7777));
			vStatus.Add(JavaVM.AttachCurrentThreadAsDaemon());
			vStatus.Add(JavaVM.GetEnv(JNI_VERSION_1_6));
		});
		thread.Start();
		thread.Join();
		// The codes follow JNI: 0 is success, -2 a detached thread, -3 an unsupported version and
		// -1 a general error. Each detach or attach is seen by the next GetEnv on the same thread.
		Assert.Equal(new[] { -2, 0, 0, 0, -2, -3, 0, 0 }, vStatus);

		// Once the VM is destroyed, GetEnv fails with -1 and IDToolkit.init logs the failed
		// attach. The VM is created again at the end so that state is restored.
		Assert.Equal(0, JavaVM.DestroyJavaVM());
		Assert.Equal(-1, JavaVM.GetEnv(JNI_VERSION_1_6));
		new IDToolkit().init();
		Assert.Contains("Error: IDToolkit -> AttachCurrentThread failed: -1", Log);
		Assert.Equal(0, JNI_CreateJavaVM());
	}

	/// <summary>
	/// Version passed to GetEnv; another value, such as 0x7777 above, gets -3.
	/// </summary>
	const int JNI_VERSION_1_6 = 0x00010006;

	// The host's part: Android creates the VM again.
	[DllImport("jni")]
	static extern int JNI_CreateJavaVM();
}
