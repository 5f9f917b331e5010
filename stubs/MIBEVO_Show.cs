// Stand-in for MIBEVO_Show, the rewarded-video ad SDK: an ad is always available, and
// ShowIncentivized plays none and reports the ad completed at once.
using System;

public class MIBEVO_Show
{
    public static readonly MIBEVO_Show Instance = new MIBEVO_Show();
    public static bool IncentivizedAvailable { get { return true; } }
    public static event Action IncentivizedComplited;

    public void ShowIncentivized()
    {
        if (IncentivizedComplited != null) IncentivizedComplited();
    }
}
