/*
 * Tests the game's cloud save by letting the test play another device: each test writes a
 * key=value line into the file at iCloudPrefsWrapper.FilePath, then pauses, resumes, steps or
 * loads the game and checks where values end up. Cloud use is switched on through the
 * "CloudEnabled" pref before LoadTank, or through the options page. The tests check that higher
 * cloud points win, that lower ones are written back, that unknown keys are logged, and that
 * nothing merges while the cloud is off.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CloudTests : GameTest
{
	// Another device writes the shared cloud file.
	static void OtherDeviceWrites(string strLine)
	{
		// Replaces the whole file with this one line, so anything written to it earlier is no
		// longer there.
		File.WriteAllText(iCloudPrefsWrapper.FilePath, strLine + "\n");
	}

	static string CloudFile()
	{
		return File.ReadAllText(iCloudPrefsWrapper.FilePath);
	}

	[Fact]
	public void HigherCloudPointsAreTakenAndLowerOnesWrittenBack()
	{
		PlayerPrefs.SetInt("CloudEnabled", 1);
		LoadTank(0, 100);
		Host.Pause();

		// The pause comes first, so the Resume below is what reads this line and merges it.
		OtherDeviceWrites("Points=500");
		Host.Resume();
		Assert.Equal(500, PlayerPrefs.GetInt("Points"));
		Assert.Equal(500, SaveGame.Points);

		// A lower cloud value must not lower the local 500; the next Pause writes 500 back over
		// the 10.
		OtherDeviceWrites("Points=10");
		Host.Resume();
		Assert.Equal(500, SaveGame.Points);
		Host.Pause();
		Assert.Contains("Points=500", CloudFile());

		OtherDeviceWrites("Fish=1");
		Host.Resume();
		// A key the game does not know only leads to a log line naming it.
		Assert.Contains("Warning: iCloud -> NIEZNANY KLUCZ: Fish", Log);
	}

	[Fact]
	public void AChangeWrittenWhileTheGamePlaysIsMergedOnResume()
	{
		PlayerPrefs.SetInt("CloudEnabled", 1);
		LoadTank(0, 100);
		foreach (int nPoints in new[] { 900, 950 })
		{
			OtherDeviceWrites("Points=" + nPoints);
			Host.Pause();
			Host.Resume();
			Assert.Equal(nPoints, SaveGame.Points);
			Assert.Equal(nPoints, PlayerPrefs.GetInt("Points"));
		}
	}

	[Fact]
	public void AtLaunchTheCloudPointsAreRead()
	{
		PlayerPrefs.SetInt("CloudEnabled", 1);
		OtherDeviceWrites("Points=500");
		LoadTank(3, 100);
		Assert.Equal(500, SaveGame.Points);
		Assert.Contains("Points=500", CloudFile());
	}

	[Fact]
	public void WithTheCloudOffNothingMerges()
	{
		LoadTank(0, 100);
		OtherDeviceWrites("Points=500");
		Host.Resume();
		Assert.Equal(100, SaveGame.Points);
		Assert.Equal(100, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void TheOptionsPageTurnsTheCloudOnAndOff()
	{
		LoadTank(0, 100);
		Click(540, 1050);
		Click(540, 100);
		Assert.True(IDiCloudEventListener.iCloudEnabled);
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal(100, iCloudPrefsWrapper.getInt("Points", 0));

		Click(540, 100);
		Assert.False(iCloudPrefsWrapper.CloudEnabled);
		Assert.False(iCloudPrefsWrapper.iCloudAvailable);
		Assert.False(PlayGameServices.isSignedIn());
	}

	[Fact]
	public void ALevelLoadLeavesEachListenerSubscribedOnce()
	{
		LoadTank(0, 100);
		Host.LoadLevel(0);
		Host.LoadLevel(1);
		Host.Step();
		Click(540, 1050);
		Click(540, 100);
		// Split gives one more piece than there are matches, so this counts the log lines that
		// contain the text.
		Assert.Equal(2, Log.Split("HandleInt = Points").Length - 1);
	}

	[Fact]
	public void SetAndGetReachTheCloudOnlyWhileItIsOn()
	{
		IDiCloudEventListener.SetInt("Fish", 3);
		Assert.Equal(3, PlayerPrefs.GetInt("Fish"));
		Assert.False(iCloudPrefsWrapper.hasKey("Fish"));
		Assert.Equal(7, IDiCloudEventListener.GetInt("Shells", 7));

		iCloudPrefsWrapper.CloudEnabled = true;
		iCloudPrefsWrapper.iCloudAvailable = true;
		Assert.Equal(0, IDiCloudEventListener.GetInt("Fish", 7));
		IDiCloudEventListener.SetInt("Fish", 4);
		Assert.Equal(4, iCloudPrefsWrapper.getInt("Fish", 0));
		Assert.Equal(4, PlayerPrefs.GetInt("Fish"));
	}

	[Fact]
	public void EarnedPointsAreSavedToTheCloudAndLeavingSavesIt()
	{
		PlayerPrefs.SetInt("CloudEnabled", 1);
		OtherDeviceWrites("Points=100");
		LoadTank(0, 100);
		SaveGame.ExtraPoints = 1;
		Host.Step();
		// One step with ExtraPoints set to 1 takes the cloud value from 100 to 5100.
		Assert.Contains("Points=5100", CloudFile());

		// Setting Points directly does not reach the file; only the Reset below writes it.
		SaveGame.Points = 42;
		Assert.DoesNotContain("Points=42", CloudFile());
		Host.Reset();
		Assert.Contains("Points=42", CloudFile());
	}
}
