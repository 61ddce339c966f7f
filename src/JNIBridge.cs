using UnityEngine;

/// <summary>
/// The bridge to the phone's Java side, which runs the store and the ads. Only Android has that
/// side: elsewhere every call does nothing and no product counts as acquired.
/// </summary>
[System.Serializable]
public class JNIBridge : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;

	private AndroidJavaObject activity;

	public virtual void Initialize() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("initialize");
		}
	}

	public virtual void BuyProduct(int id) {
		CallJava("buyProduct", id);
	}

	public virtual bool IsProductAcquired(int id) {
		return activity != null && activity.Call<bool>("isProductAcquired", id);
	}

	public virtual void InitializeAds() {
		CallJava("initializeAds");
	}

	public virtual void ShowAd() {
		CallJava("showAd");
	}

	public virtual void HideAd() {
		CallJava("hideAd");
	}

	public virtual void LoadInterstitial() {
		CallJava("loadInterstitial");
	}

	public virtual void ShowInterstitial() {
		CallJava("showInterstitial");
	}

	public virtual void ShowTapForTapInterstitial() {
		CallJava("showTapForTapInterstitial");
	}

	private void CallJava(string method, params object[] args) {
		if (activity != null)
			activity.Call(method, args);
	}
}
