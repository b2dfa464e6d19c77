// Stand-in for the Youmi/Waps ad SDK (WapsUnitySDK): no ad service here, so each call prints
// one line `ads: NAME` where the SDK would show or remove an ad.
using UnityEngine;

public static class WapsUnitySDK
{
	public static void init() { Engine.Say("ads: init"); }
	public static void initYoumi() { Engine.Say("ads: initYoumi"); }
	public static void bannerAdShowAction() { Engine.Say("ads: bannerAdShowAction"); }
	public static void removeBannerAdAction() { Engine.Say("ads: removeBannerAdAction"); }
	public static void youmiBanner() { Engine.Say("ads: youmiBanner"); }
}
