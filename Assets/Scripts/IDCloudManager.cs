/// <summary>
/// Copies SaveGame.Points to the iCloud prefs and saves, only while iCloud is enabled.
/// </summary>
public class IDCloudManager
{
	public void SendDataToCloud()
	{
		if (IDiCloudEventListener.iCloudEnabled == false)
			return;

		iCloudPrefsWrapper.setInt("Points", SaveGame.Points);
		iCloudPrefsWrapper.Save();
	}
}
