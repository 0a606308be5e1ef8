// Plain stand-in for the ad service that Racing_Car_01.OnGUI calls: there is no ad network here,
// so it shows no ad.
public static class AdsManager
{
    public static void ShowHeyzapInterstitial()
    {
    }
}
