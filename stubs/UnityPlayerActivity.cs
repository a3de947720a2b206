// Stand-in for the game's Android activity (com.zalravio.ltpciod.UnityPlayerActivity) with its ad
// SDK: ad calls are reported, not rebuilt; a shown banner can be clicked, which sends clickAD to the
// GameCenter object as the ad SDK does; the stored ad counts are kept in a small file whose path is
// the setting CUBE_AD_FILE (default ad_counts.txt), so that a later run reads them back.
using System;
using System.IO;
using UnityEngine;

namespace com.zalravio.ltpciod
{
	public class UnityPlayerActivity
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
		public static string storePath = Environment.GetEnvironmentVariable("CUBE_AD_FILE") ?? "ad_counts.txt";
		public bool bannerShown;

		public void showBannerAdsAndroid()
		{
			bannerShown = true;
			Engine.Report("ad: banner shown");
		}

		public void closeBannerAdsAndroid()
		{
			bannerShown = false;
			Engine.Report("ad: banner closed");
		}

		public void showInterstitialAdsAndroid()
		{
			Engine.Report("ad: interstitial shown");
		}

		/// <summary>A tap on the shown banner; false when none is shown.</summary>
		public bool clickBanner()
		{
			if (!bannerShown)
			{
				return false;
			}
			Engine.Report("ad: banner clicked");
			Engine.UnitySendMessage("GameCenter", "clickAD", string.Empty);
			return true;
		}

		public int getADNumAndroid(int id)
		{
			string[] lines = File.Exists(storePath) ? File.ReadAllLines(storePath) : new string[0];
			int value;
			return id < lines.Length && int.TryParse(lines[id], out value) ? value : 0;
		}

		public void setADNumAndroid(int id, int value)
		{
			string[] lines = { "0", "0", "0" };
			if (File.Exists(storePath))
			{
				File.ReadAllLines(storePath).CopyTo(lines, 0);
			}
			lines[id] = value.ToString();
			File.WriteAllLines(storePath, lines);
		}
	}
}
