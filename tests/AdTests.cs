using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.zalravio.ltpciod;
using UnityEngine;
using Xunit;

public class AdTests : IDisposable
{
	/// <summary>
	/// GetTempFileName creates the file, and the constructor deletes it, so each test starts with
	/// no store and every count reads as 0.
	/// </summary>
	string store = Path.GetTempFileName();
	CubeServer server;
	System.Collections.Concurrent.ConcurrentQueue<string> answered = new System.Collections.Concurrent.ConcurrentQueue<string>();

	public AdTests()
	{
		File.Delete(store);
		UnityPlayerActivity.storePath = store;
		// currentActivity is static, so a banner left shown by an earlier test would let
		// clickBanner succeed before this test shows one.
		UnityPlayerActivity.currentActivity.bannerShown = false;
	}

	public void Dispose()
	{
		// Without this, later tests would send their requests to a server that is already stopped.
		Environment.SetEnvironmentVariable("http_proxy", null);
		if (server != null)
		{
			server.Stop();
		}
		File.Delete(store);
	}

	/// <summary>The server stand-in on a free loopback port, reached through http_proxy.</summary>
	void Serve(string limits, params string[] down)
	{
		// The limits string gives the year, month and day caps in that order: with 20-10-4,
		// dayMaxNum becomes 4 and the year's half mark is reported at 10.
		server = new CubeServer(0, limits);
		server.down.UnionWith(down);
		// Collects each answered request line, so a test can check which time host was asked and
		// what it returned.
		server.Answered += answered.Enqueue;
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	/// <summary>Runs frames until the condition holds, giving the requests real time.</summary>
	static void Until(Play play, Func<bool> condition)
	{
		// At most 500 rounds of 5 ms, about 2.5 seconds, before the final assertion fails the
		// test.
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Thread.Sleep(5);
			play.Frame();
		}
		Assert.True(condition());
	}

	static int Net(Play play, int id)
	{
		return (int)play.Call("getNetNum", id);
	}

	static int Stored(int count, int key)
	{
		// Mirrors the stored form of a count: count 2 with key 101 gives (20000 + 101 + 4) * 19 +
		// 79 = 382074.
		return (count * 10000 + key + 4) * 19 + 79;
	}

	[Fact]
	public void ClickedAdsAreCountedAndSurviveARestartOnTheServersDate()
	{
		DateTime now = DateTime.Now;
		Serve("150-40-12");
		using (Play play = new Play())
		{
			Until(play, () => play.Get<bool>("isHasNetTime"));
			// No ad is shown before a press, and Press(32) then shows both the banner and the
			// interstitial.
			Assert.DoesNotContain(play.reports, r => r.StartsWith("ad:"));
			play.Press(32);
			Assert.Contains("ad: banner shown", play.reports);
			Assert.Contains("ad: interstitial shown", play.reports);
			Assert.True(UnityPlayerActivity.currentActivity.clickBanner());
			Assert.True(UnityPlayerActivity.currentActivity.clickBanner());
			// Two banner clicks raise the day count, index 2, to 2.
			Assert.Equal(2, Net(play, 2));
			Engine.Quit();
		}
		// The three lines hold the same count 2 under different keys: the year, year % 100 * 100 +
		// month, and month * 100 + day, so month 3 and day 7 give the key 307.
		Assert.Equal(new[] { Stored(2, now.Year), Stored(2, now.Year % 100 * 100 + now.Month), Stored(2, now.Month * 100 + now.Day) }.Select(v => v.ToString()), File.ReadAllLines(store));

		// A stored day from another date restarts that count only.
		UnityPlayerActivity.currentActivity.setADNumAndroid(2, Stored(5, now.Month == 1 && now.Day == 1 ? 102 : 101));
		using (Play play = new Play())
		{
			// Until the server date arrives, the stored day count 5 is read as it is. Once it
			// arrives, only the day count resets to 0, and netDay takes today's key.
			Assert.Equal(5, Net(play, 2));
			Until(play, () => play.Get<bool>("isHasNetTime"));
			Assert.Equal(new[] { 2, 2, 0 }, new[] { Net(play, 0), Net(play, 1), Net(play, 2) });
			Assert.Equal(now.Month * 100 + now.Day, play.Get<int>("netDay"));
		}
	}

	[Fact]
	public void StoredCountsOfAnotherFormAreRejected()
	{
		// 12345 is not 79 plus a multiple of 19, and 79 + 19 * 3 yields 3, which is below the
		// added 4, so neither fits the Stored form. Both lines read as count 0 and key 0, while
		// the valid third line gives count 3 and netDay 1225.
		UnityPlayerActivity.currentActivity.setADNumAndroid(0, 12345);
		UnityPlayerActivity.currentActivity.setADNumAndroid(1, 79 + 19 * 3);
		UnityPlayerActivity.currentActivity.setADNumAndroid(2, Stored(3, 1225));
		using (Play play = new Play())
		{
			Assert.Equal(new[] { 0, 0, 3 }, new[] { Net(play, 0), Net(play, 1), Net(play, 2) });
			Assert.Equal(new[] { 0, 0, 1225 }, new[] { play.Get<int>("netYear"), play.Get<int>("netMonth"), play.Get<int>("netDay") });
		}
	}

	[Fact]
	public void HalfAndFullLimitsReportAndTheCapStopsShowing()
	{
		// With caps of 20, 10 and 4, half the day cap is reported at 2 clicks, the full day cap at
		// 4, and half the year cap at 10 clicks in all.
		Serve("20-10-4");
		using (Play play = new Play())
		{
			Until(play, () => play.Get<int>("dayMaxNum") == 4 && play.Get<bool>("isHasNetTime"));
			play.Press(32);
			UnityPlayerActivity.currentActivity.clickBanner();
			// One click is below every half mark, so nothing is reported yet.
			Assert.DoesNotContain(play.reports, r => r.StartsWith("umeng: AD_"));
			UnityPlayerActivity.currentActivity.clickBanner();
			Assert.Equal("umeng: AD_H_D 2", play.reports.Last());
			UnityPlayerActivity.currentActivity.clickBanner();
			UnityPlayerActivity.currentActivity.clickBanner();
			Assert.Equal("umeng: AD_E_D 4", play.reports.Last());
			// Clicks past the day cap still count toward the year total, which reaches 10 here.
			for (int i = 0; i < 6; i++)
			{
				UnityPlayerActivity.currentActivity.clickBanner();
			}
			Assert.Contains("umeng: AD_H_Y 10", play.reports);
			play.reports.Clear();
			// With the day cap reached, the following screens show neither the banner nor the
			// interstitial.
			play.Press(49);
			play.Press(40);
			Assert.DoesNotContain("ad: banner shown", play.reports);
			Assert.DoesNotContain("ad: interstitial shown", play.reports);
			play.Press(30);
			play.Press(34);
			Assert.Contains("ad: banner closed", play.reports);
		}
	}

	[Fact]
	public void TimeSourcesAreAskedInTurnThenTheDeviceClock()
	{
		DateTime now = DateTime.Now;
		// time1 is marked down, so it answers 503 and the next host, time2, answers with the date
		// as unpadded year-month-day.
		Serve("150-40-12", "time1.cube-service.example");
		using (Play play = new Play())
		{
			Until(play, () => play.Get<bool>("isHasNetTime"));
			Assert.Equal(new[] { "time1.cube-service.example/test0001/cube_2015_0001 -> 503", "time2.cube-service.example/test0001/cube_2015_0001 -> " + now.Year + "-" + now.Month + "-" + now.Day }, answered.Where(a => a.StartsWith("time")));
		}
		// With both time hosts down, the third source still supplies the date, as netMonth shows.
		server.down.Add("time2.cube-service.example");
		using (Play play = new Play())
		{
			Until(play, () => play.Get<bool>("isHasNetTime"));
			Assert.Equal(now.Year % 100 * 100 + now.Month, play.Get<int>("netMonth"));
		}
		// With every source down there is no net time: the local day is used, the local day count
		// starts at 0, and the net day count keeps the stored 3.
		server.down.Add("www.hko.gov.hk");
		UnityPlayerActivity.currentActivity.setADNumAndroid(2, Stored(3, 101));
		using (Play play = new Play())
		{
			Until(play, () => play.Get<int>("localDay") == now.Month * 100 + now.Day);
			Assert.False(play.Get<bool>("isHasNetTime"));
			Assert.Equal(0, play.Call("getLocalNum", 2));
			Assert.Equal(3, Net(play, 2));
		}
	}

	[Fact]
	public void OfflineContinueShowsTheNoticeUntilAPurchase()
	{
		using (Play play = new Play())
		{
			// The loop presses whichever of 43 and 39 is idle until 46 becomes idle; the
			// connection is dropped only afterwards, so the notice comes on the press of 46.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			play.Press(31);
			play.Press(34);
			play.Settle();
			while (!play.Button(46).GetState(Button.IDLE))
			{
				play.Press(new[] { 43, 39 }.First(id => play.Button(id).GetState(Button.IDLE)));
				play.Settle();
			}
			Application.internetReachability = NetworkReachability.NotReachable;
			play.Press(46);
			// Offline, pressing 46 draws the notice dialog[9]. Closing it with 49 leaves 46 idle,
			// so the player can press it again.
			Assert.Contains(GameData.dialog[9], play.Drawn());
			play.Press(49);
			Assert.DoesNotContain(GameData.dialog[9], play.Drawn());
			Assert.True(play.Button(46).GetState(Button.IDLE));

			// A failed purchase or restore only reports, and the notice still appears on the next
			// press.
			play.game.gameObject.SendMessage("onPurchaseFailed", "");
			play.game.gameObject.SendMessage("onRestoreFailed", "");
			Assert.Equal(new[] { "umeng: purchaseFaile", "umeng: restoreFaile" }, play.reports.Skip(play.reports.Count - 2));
			play.Press(46);
			Assert.Contains(GameData.dialog[9], play.Drawn());
			play.Press(49);

			play.reports.Clear();
			// A successful purchase reports the payment first and closes the banner; afterwards 46
			// neither draws the notice nor stays idle.
			play.game.gameObject.SendMessage("onPurchaseSuccess", "");
			Assert.Equal("umeng: pay 6 AppStore 1", play.reports[0]);
			Assert.Contains("umeng: purchaseSuccess", play.reports);
			Assert.Contains("ad: banner closed", play.reports);
			play.Press(46);
			Assert.DoesNotContain(GameData.dialog[9], play.Drawn());
			Assert.False(play.Button(46).GetState(Button.IDLE));
		}
		using (Play play = new Play())
		{
			play.Press(31);
			// In a new Play, a successful restore also sets payNotShowNetCue.
			play.game.gameObject.SendMessage("onRestoreSuccess", "");
			Assert.Contains("umeng: restoreSuccess", play.reports);
			Assert.True(play.Get<bool>("payNotShowNetCue"));
		}
	}

	[Fact]
	public void AnalyticsHearTheLaunchOnceAndTheButtons()
	{
		using (Play play = new Play())
		{
			// The launch report waits for the first tap and is not repeated on the second; the
			// launch_user report likewise appears once.
			Assert.DoesNotContain("umeng: launch", play.reports);
			play.Tap(1, 1);
			play.Tap(1, 1);
			Assert.Single(play.reports, "umeng: launch");
			Assert.Single(play.reports, r => r.StartsWith("umeng: launch_user "));
			play.Press(30);
			play.Press(34);
			// resetCube followed by buttons 0 and 4 leaves a solved cube, so 47 acts on the
			// finished screen and reports FreeOverReTurnNum 2_0.
			play.Call("resetCube");
			play.Press(0);
			play.Settle();
			play.Press(4);
			play.Settle();
			play.Press(47);
			Assert.Contains("umeng: onFreeRestartButton", play.reports);
			Assert.Contains("umeng: FreeOverReTurnNum 2_0", play.reports);
			// Back to the menu, into show mode, close its dialog, enter one move and play it: the
			// report counts that one move.
			play.Press(40);
			play.Press(32);
			play.Press(49);
			play.Press(60);
			play.Press(85);
			Assert.Contains("umeng: onShowOkButton_n 1", play.reports);
		}
	}
}
