/*
 * Declares ad unit kinds and mediation options, with None as the zero default.
 */
using Voodoo.Tea;
using PaperPlaneTools;

namespace Voodoo.Sauce.Internal.Ads
{
    public enum AdUnitType
    {
        Banner,
        Interstitial,
        RewardedVideo
    }

    public enum MediationType
    {
        None,
        Mopub
    }
}
