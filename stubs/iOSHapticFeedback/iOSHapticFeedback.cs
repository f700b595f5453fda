// Stand-in for the device haptics plugin: a plain replacement so the game's scripts run; not the
// real plugin. No device vibrates; each Trigger is recorded instead.
using UnityEngine;

public class iOSHapticFeedback
{
    public enum iOSFeedbackType
    {
        ImpactMedium,
        Success,
        Failure
    }

    static iOSHapticFeedback _instance;

    /// <summary>
    /// Created on first use.
    /// </summary>
    public static iOSHapticFeedback Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new iOSHapticFeedback();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The most recent feedback.
    /// </summary>
    public iOSFeedbackType lastFeedback;

    public void Trigger(iOSFeedbackType feedbackType)
    {
        lastFeedback = feedbackType;
    }
}
