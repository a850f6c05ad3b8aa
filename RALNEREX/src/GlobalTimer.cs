using System;
using UnityEngine;

/// <summary>
/// The server clock and the game's countdowns (seconds left). GetServerTime starts the clock;
/// from then on each second moves the clock on, takes one second off every countdown still
/// running and tells each countdown's listeners its value.
/// </summary>
public static class GlobalTimer
{
    public static DateTime timeServer;
    public static DateTime curTimeSinceLogin;
    public static DateTime lastLogin;
    public static DateTime nextTimeDailyReset;
    public static bool initUpdate;

    public static int timeShieldLeft;
    public static int timeSpecialOfferLeft;
    public static int timeTierPackLeft;
    public static int timeGoldBoostLeft;
    public static int timeExpBoostLeft;
    public static int timeChestSpdUpLeft;

    public static event Action<int> timeOpenChestRemainingChanged;
    public static event Action<int> timeGetFreeChestLeftChanged;
    public static event Action<int> timeRequestDonateLeftChanged;
    public static event Action<int> timeRefreshListOpponentLeftChanged;
    public static event Action<int> timeRefreshListOpponentManualLeftChanged;
    public static event Action<int> timeUnlimitedTowerKeyLeftChanged;
    public static event Action<int> timeRefreshDailyDealChanged;
    public static event Action<int> timeRefreshFeaturedChanged;

    public static int timeOpenChestRemaining { get; set; }
    public static int timeGetFreeChestLeft { get; set; }
    public static int timeRequestDonateLeft { get; set; }
    public static int timeRefreshListOpponentLeft { get; set; }
    public static int timeRefreshListOpponentManualLeft { get; set; }
    public static int timeUnlimitedTowerKeyLeft { get; set; }
    public static int timeRefreshDailyDeal { get; set; }
    public static int timeRefreshFeatured { get; set; }

    private static GlobalTimerClock clock;

    /// <summary>
    /// Sets the server clock and the next daily reset (the next UTC midnight) and starts the
    /// ticking. The game server runs beside the client, so its clock is this machine's UTC clock.
    /// </summary>
    public static void GetServerTime()
    {
        timeServer = DateTime.UtcNow;
        if (curTimeSinceLogin < timeServer)
            curTimeSinceLogin = timeServer;
        nextTimeDailyReset = timeServer.Date.AddDays(1);
        if (clock == null)
        {
            GameObject go = new GameObject("GlobalTimer");
            UnityEngine.Object.DontDestroyOnLoad(go);
            clock = go.AddComponent<GlobalTimerClock>();
        }
        initUpdate = true;
    }

    private static int SecondsTo(string time)
    {
        return Mathf.Max(0, Utils.GetTimeSpanByTotalSeconds(timeServer, time));
    }

    public static void SetTimeShieldCountdown(string timeExpired)
    {
        timeShieldLeft = SecondsTo(timeExpired);
    }

    public static void SetTimeSpecialOfferCountdown(string timeExpired)
    {
        timeSpecialOfferLeft = SecondsTo(timeExpired);
    }

    public static void SetTimeTierPackCountdown(string timeExpired)
    {
        timeTierPackLeft = SecondsTo(timeExpired);
    }

    public static void SetTimeRefreshListOpponentCountdown(string timeRefresh)
    {
        timeRefreshListOpponentLeft = SecondsTo(timeRefresh);
        timeRefreshListOpponentLeftChanged?.Invoke(timeRefreshListOpponentLeft);
    }

    public static void SetTimeRefreshListOpponentManualCountdown(string timeRefresh)
    {
        timeRefreshListOpponentManualLeft = SecondsTo(timeRefresh);
        timeRefreshListOpponentManualLeftChanged?.Invoke(timeRefreshListOpponentManualLeft);
    }

    public static void SetTimeGetFreeChestCountdown(string time)
    {
        timeGetFreeChestLeft = SecondsTo(time);
        timeGetFreeChestLeftChanged?.Invoke(timeGetFreeChestLeft);
    }

    public static void SetTimeRequestDonateCountdown(string time)
    {
        timeRequestDonateLeft = SecondsTo(time);
        timeRequestDonateLeftChanged?.Invoke(timeRequestDonateLeft);
    }

    /// <summary>
    /// Starts the countdown of the booster's kind (gold, exp, chest speed-up, unlimited tower keys)
    /// from the given time to its expiry.
    /// </summary>
    public static void SetTimeBoostCountdown(string boosterId, string timeExpired, DateTime from)
    {
        int seconds = Mathf.Max(0, Utils.GetTimeSpanByTotalSeconds(from, timeExpired));
        switch (SGConfigManager.configBooster.GetBoosterTypeById(boosterId))
        {
            case "GOLD_BOOST":
                timeGoldBoostLeft = seconds;
                break;
            case "EXP_BOOST":
                timeExpBoostLeft = seconds;
                break;
            case "CHEST_SPEED_UP":
                timeChestSpdUpLeft = seconds;
                break;
            case "TOWER_KEY_UNLIMITED":
                timeUnlimitedTowerKeyLeft = seconds;
                timeUnlimitedTowerKeyLeftChanged?.Invoke(seconds);
                break;
        }
    }

    /// <summary>
    /// Moves the clocks on by whole seconds and counts every countdown down (not below 0); the
    /// listeners of each countdown hear its value every tick, also once it is 0.
    /// </summary>
    public static void Tick(int seconds)
    {
        timeServer = timeServer.AddSeconds(seconds);
        curTimeSinceLogin = curTimeSinceLogin.AddSeconds(seconds);
        timeShieldLeft = Down(timeShieldLeft, seconds);
        timeSpecialOfferLeft = Down(timeSpecialOfferLeft, seconds);
        timeTierPackLeft = Down(timeTierPackLeft, seconds);
        timeGoldBoostLeft = Down(timeGoldBoostLeft, seconds);
        timeExpBoostLeft = Down(timeExpBoostLeft, seconds);
        timeChestSpdUpLeft = Down(timeChestSpdUpLeft, seconds);
        timeOpenChestRemaining = Down(timeOpenChestRemaining, seconds);
        timeOpenChestRemainingChanged?.Invoke(timeOpenChestRemaining);
        timeGetFreeChestLeft = Down(timeGetFreeChestLeft, seconds);
        timeGetFreeChestLeftChanged?.Invoke(timeGetFreeChestLeft);
        timeRequestDonateLeft = Down(timeRequestDonateLeft, seconds);
        timeRequestDonateLeftChanged?.Invoke(timeRequestDonateLeft);
        timeRefreshListOpponentLeft = Down(timeRefreshListOpponentLeft, seconds);
        timeRefreshListOpponentLeftChanged?.Invoke(timeRefreshListOpponentLeft);
        timeRefreshListOpponentManualLeft = Down(timeRefreshListOpponentManualLeft, seconds);
        timeRefreshListOpponentManualLeftChanged?.Invoke(timeRefreshListOpponentManualLeft);
        timeUnlimitedTowerKeyLeft = Down(timeUnlimitedTowerKeyLeft, seconds);
        timeUnlimitedTowerKeyLeftChanged?.Invoke(timeUnlimitedTowerKeyLeft);
        timeRefreshDailyDeal = Down(timeRefreshDailyDeal, seconds);
        timeRefreshDailyDealChanged?.Invoke(timeRefreshDailyDeal);
        timeRefreshFeatured = Down(timeRefreshFeatured, seconds);
        timeRefreshFeaturedChanged?.Invoke(timeRefreshFeatured);
    }

    private static int Down(int value, int seconds)
    {
        return value > seconds ? value - seconds : 0;
    }
}

/// <summary>
/// Drives GlobalTimer: one Tick per real second, kept across scenes.
/// </summary>
public class GlobalTimerClock : MonoBehaviour
{
    private float elapsed;

    private void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        if (elapsed >= 1f)
        {
            int seconds = (int)elapsed;
            elapsed -= seconds;
            GlobalTimer.Tick(seconds);
        }
    }
}
