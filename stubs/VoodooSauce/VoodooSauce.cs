// Stand-in for the ad/analytics/A-B/purchase/consent SDK: a plain replacement so the game's scripts
// run; not the real SDK. Billing never pays here: only a test's own PayNextPurchaseForTest call can.
// What the player would see (ads, consent, purchases' answers, analytics events) is said on the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

public static class VoodooSauce
{
    const string PremiumKey = "VoodooSauce.Premium";

    static IPurchaseDelegate _purchaseDelegate;
    static bool _payNextPurchase;

    /// <summary>
    /// What the game asked to show, for the host and tests to read.
    /// </summary>
    public static bool bannerShown { get; private set; }
    public static bool crossPromoShown { get; private set; }
    public static int gdprSettingsShownCount { get; private set; }
    public static int interstitialsShown { get; private set; }
    public static int rewardedVideosShown { get; private set; }

    /// <summary>
    /// Analytics calls in order: "OnGameStarted", "OnGameFinished(True, 42.5)",
    /// "TrackCustomEvent(name)".
    /// </summary>
    public static readonly List<string> trackedEvents = new List<string>();

    /// <summary>
    /// The A/B cohort: env var GAME_COHORT, read at each call; "" when unset.
    /// </summary>
    public static string GetPlayerCohort()
    {
        return Environment.GetEnvironmentVariable("GAME_COHORT") ?? "";
    }

    public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
    {
        _purchaseDelegate = purchaseDelegate;
    }

    /// <summary>
    /// There is no store here: every purchase is answered unpaid, except the one right after a
    /// test's PayNextPurchaseForTest call.
    /// </summary>
    public static void Purchase(string productId)
    {
        bool pay = _payNextPurchase;
        _payNextPurchase = false;
        if (_purchaseDelegate == null)
        {
            Say("purchase " + productId + ": no purchase delegate registered, no answer");
            return;
        }
        if (pay)
        {
            Say("purchase " + productId + ": paid");
            _purchaseDelegate.OnPurchaseComplete(productId);
        }
        else
        {
            Say("purchase " + productId + ": refused by billing (" + PurchaseFailureReason.PaymentDeclined + ")");
            _purchaseDelegate.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
        }
    }

    /// <summary>
    /// One-shot: the next Purchase call reports the product as paid.
    /// </summary>
    internal static void PayNextPurchaseForTest()
    {
        _payNextPurchase = true;
    }

    /// <summary>
    /// Nothing was bought through a store, so there is nothing to restore; premium stays as saved.
    /// </summary>
    public static void RestorePurchases()
    {
        Say("restore purchases: nothing was bought through a store");
    }

    public static bool IsPremium()
    {
        return PlayerPrefs.GetInt(PremiumKey, 0) == 1;
    }

    public static void EnablePremium()
    {
        PlayerPrefs.SetInt(PremiumKey, 1);
        Say("premium on");
    }

    public static void ShowBanner(Action onComplete)
    {
        bannerShown = true;
        Say("banner shown");
        if (onComplete != null)
        {
            onComplete();
        }
    }

    public static void HideBanner()
    {
        bannerShown = false;
        Say("banner hidden");
    }

    public static void ShowInterstitial(Action onComplete)
    {
        interstitialsShown++;
        Say("interstitial shown");
        if (onComplete != null)
        {
            onComplete();
        }
    }

    /// <summary>
    /// The video always counts as watched to the end.
    /// </summary>
    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        rewardedVideosShown++;
        Say("rewarded video shown: watched to the end");
        if (onComplete != null)
        {
            onComplete(true);
        }
    }

    public static bool IsRewardedVideoAvailable()
    {
        return true;
    }

    /// <summary>
    /// Consent is not required here, so the answer is false.
    /// </summary>
    public static void RequestGdprApplicability(Action<bool> callback)
    {
        if (callback != null)
        {
            callback(false);
        }
    }

    public static void ShowGDPRSettings(Action onClosed)
    {
        gdprSettingsShownCount++;
        Say("consent settings shown");
        if (onClosed != null)
        {
            onClosed();
        }
    }

    public static void ShowCrossPromo(Action onShown, Action onClosed)
    {
        crossPromoShown = true;
        Say("cross promo shown");
        if (onShown != null)
        {
            onShown();
        }
    }

    public static void HideCrossPromo()
    {
        crossPromoShown = false;
        Say("cross promo hidden");
    }

    public static void OnGameStarted()
    {
        Track("OnGameStarted");
    }

    public static void OnGameFinished(bool levelComplete, float score)
    {
        Track("OnGameFinished(" + levelComplete + ", " + score.ToString(CultureInfo.InvariantCulture) + ")");
    }

    public static void TrackCustomEvent(string eventName, Dictionary<string, object> eventProperties)
    {
        Track("TrackCustomEvent(" + eventName + ")");
    }

    static void Track(string analyticsEvent)
    {
        trackedEvents.Add(analyticsEvent);
        Say("analytics event " + analyticsEvent);
    }

    static void Say(string text)
    {
        Console.WriteLine("[sdk] " + text);
    }
}
