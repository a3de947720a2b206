// Stand-in for the Umeng analytics SDK: each event is reported with its label, and GA.Pay with its
// amounts; nothing is sent anywhere.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Engine.Report("umeng: start " + appKey + " " + channelId);
		}

		public static void SetLogEnabled(bool value)
		{
		}

		public static void Event(string eventId)
		{
			Engine.Report("umeng: " + eventId);
		}

		public static void Event(string eventId, string label)
		{
			Engine.Report("umeng: " + eventId + " " + label);
		}

		public static string GetDeviceInfo()
		{
			return System.Environment.OSVersion.ToString();
		}
	}

	public static class GA
	{
		public enum PaySource
		{
			AppStore
		}

		public static void Pay(double cash, PaySource source, double coin)
		{
			Engine.Report("umeng: pay " + cash + " " + source + " " + coin);
		}
	}
}
