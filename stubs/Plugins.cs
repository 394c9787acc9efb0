// Stand-ins for the phone-only plug-ins the game calls: the AdMob Android plug-in (AdMobAndroid,
// AdMobAndroidAd, AdMobAdPlacement), the Google Play Games plug-in (PlayGameServices) and EasyAnalytics.
// Each call writes one line to standard error; no ad, sign-in or analytics service is reached.
using System;
using System.Collections.Generic;
using System.Linq;

public enum AdMobAndroidAd { BANNER32 }
public enum AdMobAdPlacement { BOTTOM_CENTER }

/// <summary>A requested interstitial is ready until it is displayed.</summary>
public static class AdMobAndroid
{
	static bool interstitialReady;

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Console.Error.WriteLine("AdMob: banner created, " + type + " at " + placement);
	}

	public static void hideBanner(bool hide)
	{
		Console.Error.WriteLine(hide ? "AdMob: banner hidden" : "AdMob: banner shown");
	}

	public static void requestInterstital(string adUnitId)
	{
		interstitialReady = true;
		Console.Error.WriteLine("AdMob: interstitial requested");
	}

	public static bool isInterstitalReady()
	{
		Console.Error.WriteLine("AdMob: interstitial ready " + interstitialReady);
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		interstitialReady = false;
		Console.Error.WriteLine("AdMob: interstitial shown");
	}
}

/// <summary>authenticate signs in; each board keeps its best submitted score.</summary>
public static class PlayGameServices
{
	static bool signedIn;
	static Dictionary<string, long> boards = new Dictionary<string, long>();

	public static bool isSignedIn()
	{
		Console.Error.WriteLine("PlayGameServices: signed in " + signedIn);
		return signedIn;
	}

	public static void authenticate()
	{
		signedIn = true;
		Console.Error.WriteLine("PlayGameServices: authenticated");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		long best;
		boards[leaderboardId] = boards.TryGetValue(leaderboardId, out best) ? Math.Max(best, score) : score;
		Console.Error.WriteLine("PlayGameServices: score " + score + " submitted to " + leaderboardId);
	}

	public static void showLeaderboards()
	{
		Console.Error.WriteLine("PlayGameServices: leaderboards " + string.Join(", ", boards.Select(b => b.Key + " " + b.Value)));
	}
}

public class EasyAnalytics
{
	public static readonly EasyAnalytics Instance = new EasyAnalytics();

	public void sendView(string view)
	{
		Console.Error.WriteLine("EasyAnalytics: view " + view);
	}
}
