// Stand-in for the ad network's script: no ad service is reached; the game calls these only on Android.
public static class AdsTest
{
    public static void ShowLeadboltAudioAD() { }
    public static void Toggle_ads() { }
    public static void ShowChatboost() { }
}
