// Stand-in for the ads plug-in: no ads are shown. Each call is logged and only the state the calls
// need is kept.
using UnityEngine;

/// <summary>
/// Banner and interstitial ads, as the menu drives them. Lives on the "Admob" object, which
/// survives scene loads so the menu finds it again by name.
/// </summary>
public class AdmobController : MonoBehaviour {

	private bool interstitialLoaded;
	private bool bannerShown;
	private bool paused;

	/// <summary>
	/// The banner is shown (showAd) and not hidden since.
	/// </summary>
	public bool BannerShown {
		get { return bannerShown; }
	}

	/// <summary>
	/// The ads are paused with the application (pauseAd) and not resumed since.
	/// </summary>
	public bool Paused {
		get { return paused; }
	}

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void initInterstitial () {
		Debug.Log("Admob: initInterstitial");
	}

	public void loadInterstitial () {
		Debug.Log("Admob: loadInterstitial");
		interstitialLoaded = true;
	}

	public bool isInterstitielLoaded () {
		return interstitialLoaded;
	}

	/// <summary>
	/// Shows the loaded interstitial; it must be loaded again before the next one.
	/// </summary>
	public void showInterstitial () {
		Debug.Log("Admob: showInterstitial");
		interstitialLoaded = false;
	}

	public void showAd () {
		Debug.Log("Admob: showAd");
		bannerShown = true;
	}

	public void hideAd () {
		Debug.Log("Admob: hideAd");
		bannerShown = false;
	}

	public void pauseAd () {
		Debug.Log("Admob: pauseAd");
		paused = true;
	}

	public void resumeAd () {
		Debug.Log("Admob: resumeAd");
		paused = false;
	}

	/// <summary>
	/// The small banner size is never used.
	/// </summary>
	public bool isAdMini () {
		return false;
	}
}
