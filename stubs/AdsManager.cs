using UnityEngine;

/// <summary>
/// Stand-in for the ad services: it shows no ad, it only puts one line naming the ad on the screen.
/// </summary>
public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    void Show(string ad) => Engine.said.Add("ad: " + ad);

    public void ShowInterstitial() => Show("Interstitial");
    public void ShowUnityAddAndAdmob() => Show("UnityAddAndAdmob");
    public void ShowHeyzappadd() => Show("Heyzappadd");
    public void ShowUnityAddAndHeyzapp() => Show("UnityAddAndHeyzapp");
    public void ShowStartApp() => Show("StartApp");
}
