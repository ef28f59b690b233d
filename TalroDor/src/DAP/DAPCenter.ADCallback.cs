using UnityEngine;

namespace DAP
{
	/// <summary>
	/// Callback used when an ad action has finished.
	/// </summary>
	public delegate void ADActionCall();

	/// <summary>
	/// Interface for communicating with a video ad bridge.
	/// </summary>
	interface IVideoAdBridge
	{
		/// <summary>
		/// Creates the video ad native object.
		/// </summary>
		/// <param name="pid">Placement id of the ad.</param>
		/// <param name="videoAd">Video Ad object to set up with cross platform native bindings</param>
		void Create(int pid, VideoAd videoAd);

		/// <summary>
		/// Starts loading the video ad from the mediation manager.
		/// </summary>
		void Load();

		/// <summary>
		/// Returns an indication if the ad is playable.
		/// </summary>
		/// <returns>true  if the ad is playable, false otherwise.</returns>
		bool IsAdPlayable();

		/// <summary>
		/// Plays the ad in fullscreen.
		/// </summary>
		void PlayAd();

		/// <summary>
		/// Destroys the native ad.
		/// </summary>
		void Destroy();

		/// <summary>
		/// Registers a callback to get notified when ad is completed.
		/// </summary>
		/// <param name="callback">A callback that is called when the video ad has completed.</param>
		void OnAdEnd(DAPVideoAdEndCallback callback);

		/// <summary>
		/// Registers a callback to get notified when ad is started.
		/// </summary>
		/// <param name="callback">A callback that is called when the video ad has started.</param>
		void OnAdStart(DAPVideoAdStartCallback callback);

		/// <summary>
		/// Registers a callback to get notified when an error occurs.
		/// </summary>
		/// <param name="callback">A callback that is called when an error has occurred (e.g no fill, network connectivity issues).</param>
		void OnAdError(DAPVideoAdErrorCallback callback);

		/// <summary>
		/// Registers a callback to get notified when an ad is playable.
		/// </summary>
		/// <param name="callback">A callback that is called when an ad becomes playable.</param>
		void OnAdPlayable(DAPVideoAdPlayableCallback callback);
	}

	/// <summary>
	/// Interface for communicating with a banner ad bridge.
	/// </summary>
	interface IBannerAdBridge
	{
		/// <summary>
		/// Creates the banner ad native object.
		/// </summary>
		/// <param name="pid">Placement id of the ad.</param>
		/// <param name="bannerAd">Banner Ad object to set up with cross platform native bindings</param>
		void Create(int pid, BannerAd bannerAd);

		/// <summary>
		/// Starts loading the banner ad from the mediation manager.
		/// </summary>
		void Load();

		/// <summary>
		/// Shows the banner ad in the top or bottom of the screen.
		/// </summary>
		/// <param name="adPosition">Ad position.</param>
		/// <param name="margin">Margin.</param>
		void Show(AdPosition adPosition, double margin);

		/// <summary>
		/// Removes the banner ad from the current view.
		/// </summary>
		void Remove();

		/// <summary>
		/// Destroys the native ad.
		/// </summary>
		void Destroy();

		/// <summary>
		/// Registers a callback to get notified when ad is loaded and ready to be shown.
		/// </summary>
		/// <param name="callback">A callback that is called when an ad is loaded.</param>
		void OnAdLoaded(DAPBannerAdCallback callback);

		/// <summary>
		/// Registers a callback to get notified when ad is clicked.
		/// </summary>
		/// <param name="callback">A callback that is called when an ad is clicked by the user.</param>
		void OnAdClicked(DAPBannerAdCallback callback);

		/// <summary>
		/// Registers a callback to get notified when an error occurs.
		/// </summary>
		/// <param name="callback">A callback that is called when an error has occurred (e.g no fill, network connectivity issues).</param>
		void OnAdError(DAPBannerAdErrorCallback callback);
	}

	/// <summary>
	/// Interface for communicating with an interstitial ad bridge.
	/// </summary>
	interface IInterstitialAdBridge
	{
		/// <summary>
		/// Creates the interstitial ad native object.
		/// </summary>
		/// <param name="pid">Placement id of the ad.</param>
		/// <param name="interstitialAd">Interstitial  Ad object to set up with cross platform native bindings</param>
		void Create(int pid, InterstitialAd interstitialAd);

		/// <summary>
		/// Starts loading and then showing the interstitial ad from the mediation manager. If an interstitial ad is already loaded, it won't load another one.
		/// </summary>
		void Fill();

		/// <summary>
		/// Starts loading the interstitial ad from the mediation manager. If an interstitial ad is already loaded, it won't load another one.
		/// </summary>
		void Load();

		/// <summary>
		/// Shows the interstitial ad from a previously loaded ad.
		/// </summary>
		void Show();

		/// <summary>
		/// Destroys the native ad.
		/// </summary>
		void Destroy();

		/// <summary>
		/// Registers a callback to get notified when ad is dismissed.
		/// </summary>
		/// <param name="callback">A callback that is called when the interstitial ad is dismissed.</param>
		void OnAdDismissed(DAPInterstitialAdBridgeCallback callback);

		/// <summary>
		/// Registers a callback to get notified when ad is loaded and ready to be shown.
		/// </summary>
		/// <param name="callback">A callback that is called when the interstitial ad is loaded.</param>
		void OnAdReceive(DAPInterstitialAdBridgeCallback callback);

		/// <summary>
		/// Registers a callback to get notified when the ad is presented full screen.
		/// </summary>
		/// <param name="callback">A callback that is called when the interstitial ad is presented.</param>
		void OnAdPresent(DAPInterstitialAdBridgeCallback callback);

		/// <summary>
		/// Registers a callback to get notified when ad is clicked.
		/// </summary>
		/// <param name="callback">A callback that is called when the interstitial ad is clicked by the user.</param>
		void OnAdClicked(DAPInterstitialAdBridgeCallback callback);

		/// <summary>
		/// Registers a callback to get notified when an error occurs.
		/// </summary>
		/// <param name="callback">A callback that is called when an error has occurred (e.g no fill, network connectivity issues).</param>
		void OnAdError(DAPInterstitialAdErrorCallback callback);
	}

	/// <summary>
	/// Interface for communicating with an exit ad bridge.
	/// </summary>
	interface IExitAdBridge
	{
		/// <summary>
		/// Creates the exit ad native object.
		/// </summary>
		/// <param name="pid">Placement id of the ad.</param>
		/// <param name="exitAd">Exit Ad object to set up with cross platform native bindings</param>
		void Create(int pid, ExitAd exitAd);

		/// <summary>
		/// Shows the exit ad from a previously loaded ad.
		/// </summary>
		void Show();

		/// <summary>
		/// Starts loading and then showing the exit ad from the mediation manager. If an exit ad is already loaded, it won't load another one.
		/// </summary>
		void Fill();

		/// <summary>
		/// Starts loading the exit ad from the mediation manager. If an exit ad is already loaded, it won't load another one.
		/// </summary>
		void Load();

		/// <summary>
		/// Hides and destroys the exit ad.
		/// </summary>
		void Close();

		/// <summary>
		/// Each of these registers a callback for the named exit-ad event. Only the error callback
		/// carries an int code.
		/// </summary>
		void OnAdExit(DAPExitAdBridgeCallback callback);
		/// <summary>
		/// The name is OnAdReceived here but OnAdReceive on the interstitial bridge. Implementers
		/// must match each spelling.
		/// </summary>
		void OnAdReceived(DAPExitAdBridgeCallback callback);
		void OnAdClicked(DAPExitAdBridgeCallback callback);
		void OnAdDismissed(DAPExitAdBridgeCallback callback);
		void OnAdPresent(DAPExitAdBridgeCallback callback);
		void OnAdCanceled(DAPExitAdBridgeCallback callback);
		void OnAdError(DAPExitAdErrorCallback callback);
	}

	/// <summary>
	/// Top is 0, so it is the default position.
	/// </summary>
	public enum AdPosition
	{
		Top,
		Bottom
	}

	/// <summary>
	/// Callback to get notified when ad is started.
	/// </summary>
	public delegate void DAPVideoAdStartCallback();

	/// <summary>
	/// Callback to get notified when ad is completed.
	/// </summary>
	public delegate void DAPVideoAdEndCallback(bool isSuccessfulView, bool isCallToActionClicked);

	/// <summary>
	/// Callback to get notified when an error occurs.
	/// </summary>
	public delegate void DAPVideoAdErrorCallback(int errorCode);

	/// <summary>
	/// Callback that is used to get notified when an ad is playable.
	/// </summary>
	public delegate void DAPVideoAdPlayableCallback();

	/// <summary>
	/// Callback to get notified when ad is loaded and ready to be shown.
	/// </summary>
	public delegate void DAPBannerAdCallback();

	/// <summary>
	/// Callback to get notified when an error occurs.
	/// </summary>
	public delegate void DAPBannerAdErrorCallback(string errorMessage);

	/// <summary>
	/// Callback to get notified when ad is dismissed.
	/// </summary>
	public delegate void DAPInterstitialAdBridgeCallback();

	/// <summary>
	/// Callback to get notified when exit is dismissed
	/// </summary>
	public delegate void DAPExitAdBridgeCallback();

	/// <summary>
	/// Callback to get notified when interstitial ad is dismissed (interface callback signature)
	/// </summary>
	internal delegate void DAPInterstitialAdBridgeExternalCallback();

	/// <summary>
	/// Callback to get notified when an error occurs.
	/// </summary>
	public delegate void DAPInterstitialAdErrorCallback(int errorCode);
	/// <summary>
	/// Carries an int error code, like the interstitial error callback.
	/// </summary>
	public delegate void DAPExitAdErrorCallback(int errorCode);

	/// <summary>
	/// Callback to get notified when an interstitial ad error occurs (interface callback signature)
	/// </summary>
	internal delegate void DAPInterstitialAdBridgeErrorExternalCallback(int errorCode);

	/// <summary>
	/// Carries a single success flag.
	/// </summary>
	public delegate void NativeAdHandlerValidationCallback(bool success);

	/// <summary>
	/// Has the same signature as DAPVideoAdEndCallback, but it is a separate delegate type. One
	/// method fits both, yet an instance of one does not convert to the other.
	/// </summary>
	public delegate void NotificationCallback(bool isSuccessfulView, bool isCallToActionClicked);

	interface IDuAdNetworkBridge
	{
		/// <summary>
		/// Configuration is passed as a JSON string.
		/// </summary>
		void Create(string configJson);
		/// <summary>
		/// sid is passed as an int.
		/// </summary>
		void LoadNotification(int sid);
	}

	interface IDuVideoAdSDKBridge
	{
		/// <summary>
		/// Lowercase create, unlike the Create on the other bridges. Implementations must use this
		/// exact name.
		/// </summary>
		void create(string configJson);
	}
}
