// Stand-in for the device-notification plugin: keeps scheduled notifications pending until they are
// cancelled; the host lists them. Not the plugin.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		int nId = ++s_nLastId;
		pendingNotifications[nId] = title + ": " + subtitle + " in " + secondsFromNow + " s";
		Debug.Log("Notification " + nId + " scheduled: " + pendingNotifications[nId]);
		return nId;
	}

	public static void cancelNotification(int notificationId)
	{
		pendingNotifications.Remove(notificationId);
	}

	public static void cancelAllNotifications()
	{
		pendingNotifications.Clear();
	}

	public static readonly Dictionary<int, string> pendingNotifications = new Dictionary<int, string>();
	static int s_nLastId;
}
