/*
 * Wraps the Google Mobile Ads plugin in a singleton that survives scene loads and keeps one
 * rewarded video and one interstitial loading in the background. Create builds the object,
 * initializes the SDK and starts both loads. The SDK event handlers then move each ad between
 * EMPTY, TRY_LOAD and READY, so polling does not send duplicate requests while a load is pending.
 * A rewarded show stores the caller's callback with a failure result, and the rewarded event turns
 * that result into success. The result is delivered when the app resumes from the pause that the
 * full-screen ad causes, and interstitials are rebuilt and reloaded each time one closes.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class PADMob : MonoBehaviour
{
	public static PADMob ins { get { return mIns;} }
	/// <summary>
	/// Load state of each ad: EMPTY means a new request may be sent, TRY_LOAD means one is pending,
	/// and READY means the SDK reported a loaded ad.
	/// </summary>
	enum AdState
	{
		EMPTY,
		TRY_LOAD,
		READY,
	}

	private static PADMob mIns;

	/// <summary>
	/// One result object is reused for every rewarded show. ShowRewardedVideo resets it to failure
	/// and only the rewarded event sets it to success, so a video closed early reports the failure.
	/// </summary>
	private PResult mResultRewardVideo = new PResult();

	private AdState mRewardVideoState;
	private RewardBasedVideoAd mRewardBasedVideo;
	private Action< PResult> mOnFinishRewardVideo;
	/// <summary>
	/// Set when a rewarded video is shown and cleared on the next resume, so OnApplicationPause
	/// delivers the result once per show.
	/// </summary>
	bool mIsPlayingRewardedVideo;

	
	private AdState mInterstitialState;
	private InterstitialAd mInterstitial;

	//--------------------------------------------------------
	public static void Create()
	{
		// Repeat calls do nothing; only the first call creates, persists and initializes the
		// instance.
		if( mIns == null)
		{
			GameObject go = new GameObject("PADMob");
			DontDestroyOnLoad(go);
			mIns = go.AddComponent< PADMob>();
			mIns.Init();
		}
	}

	void Init()
	{
		string appId = "ca-app-pub-0000000000000000~0000000000";
		MobileAds.Initialize( appId);
		
		RequestRewardedVideo();
		RequestInterstitial();
	}


	/// <summary>
	/// Handlers are attached to the plugin's shared rewarded-video instance, so calling this a
	/// second time would attach every handler twice.
	/// </summary>
	void RequestRewardedVideo()
	{		
		// Get singleton reward based video ad reference.
		this.mRewardBasedVideo = RewardBasedVideoAd.Instance;
		
		// Called when an ad request has successfully loaded.
		mRewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		mRewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		mRewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		mRewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		mRewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		mRewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		mRewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		
		//Load reward video
		TryLoadRewardedVideo();
	}

	void TryLoadRewardedVideo()
	{
		// Keeps a pending or loaded ad from being requested again. The failed and closed handlers
		// set EMPTY, which opens this path again.
		if( mRewardVideoState != AdState.EMPTY)
			return;

		mRewardVideoState = AdState.TRY_LOAD;

		//Load reward video
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		AdRequest request = new AdRequest.Builder().Build();
		this.mRewardBasedVideo.LoadAd( request, adUnitId);
	}

	public bool IsReadyRewardedVideoWithTryLoad()
	{
		// Asks the SDK directly rather than mRewardVideoState, and starts a load when nothing is
		// ready, so a caller polling this method also drives loading.
		if( mRewardBasedVideo.IsLoaded())
			return true;

		TryLoadRewardedVideo();
		return false;
	}

	public void ShowRewardedVideo( Action< PResult> _onFinish)
	{
		mIsPlayingRewardedVideo = true;
		mOnFinishRewardVideo = _onFinish;
		
		// This failure is what the callback receives if the user closes the video before the
		// rewarded event fires.
		mResultRewardVideo.SetFail( PResultCode.GAME_ERROR, DicMsg.ToMsg(20058), 0);
		mRewardBasedVideo.Show();
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		mRewardVideoState = AdState.READY;
		
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Back to EMPTY, so the next IsReadyRewardedVideoWithTryLoad retries the load.
		mRewardVideoState = AdState.EMPTY;
		
		MonoBehaviour.print(
			"HandleRewardBasedVideoFailedToLoad event received with message: "
				+ args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		// The shown ad is used up here; the next load is started from OnApplicationPause on
		// resume.
		mRewardVideoState = AdState.EMPTY;
		
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
			"HandleRewardBasedVideoRewarded event received for "
				+ amount.ToString() + " " + type);

		// Only marks the pending show as earned; the callback itself runs on the resume after the
		// ad.
		mResultRewardVideo.SetSuccess( null, 0);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}
	
	//--------------------------------------------------------

	void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000001";
		
		// Each interstitial object is loaded once, so the old one is destroyed before a
		// replacement is built and wired to the handlers.
		if(mInterstitial != null)
		{
			mInterstitial.Destroy();
			mInterstitial = null;
		}
		
		// Create an interstitial.
		mInterstitial = new InterstitialAd(adUnitId);
		
		// Register for ad events.
		mInterstitial.OnAdLoaded += HandleOnAdLoaded;
		mInterstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		mInterstitial.OnAdOpening += HandleOnAdOpened;
		mInterstitial.OnAdClosed += HandleOnAdClosed;
		mInterstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
		
		LoadInterstitial();
	}

	void LoadInterstitial()
	{
		// No state guard here: RequestInterstitial always loads, and
		// IsReadyInterstitialWithTryLoad calls this only from EMPTY.
		mInterstitialState = AdState.TRY_LOAD;
		AdRequest request = new AdRequest.Builder().Build();
		mInterstitial.LoadAd(request);
	}

	public bool IsReadyInterstitialWithTryLoad()
	{
		if( mInterstitial.IsLoaded())
			return true;

		if( mInterstitialState == AdState.EMPTY)
			LoadInterstitial();
		return false;
	}
	
	public void ShowInterstitial()
	{
		// Does nothing when no ad is loaded, with no callback or failure for the caller to
		// observe.
		if(mInterstitial.IsLoaded())
			mInterstitial.Show();
	}

	private void OnDestroy()
	{
		if( mInterstitial != null)
			mInterstitial.Destroy();
	}
	
	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		mInterstitialState = AdState.READY;
	}
	
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		mInterstitialState = AdState.EMPTY;
	}
	
	public void HandleOnAdOpened(object sender, EventArgs args)
	{
	}

	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		mInterstitialState = AdState.EMPTY;
		// A closed interstitial is replaced by a fresh object and load, so a later show can find
		// one ready.
		RequestInterstitial();
	}
	
	public void HandleOnAdLeftApplication(object sender, EventArgs args)
	{
	}
	
	public void HandleOnAdLeavingApplication(object sender, EventArgs args)
	{
	}

	//--------------------------------------------------------
	
	private void OnApplicationPause(bool pause)
	{
		// Runs on resume only after a rewarded show. It delivers the stored result, then tries the
		// next load, which TryLoadRewardedVideo skips unless the closed handler has already set
		// EMPTY.
		if( pause == false &&
		    mIsPlayingRewardedVideo)
		{
			mIsPlayingRewardedVideo = false;
			PResult.Toss( mOnFinishRewardVideo, mResultRewardVideo);
			TryLoadRewardedVideo();
		}
	}
}
