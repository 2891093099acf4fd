/*
 * Provides a persistent UI helper singleton that sits under PCore's transform. It plays click and
 * window sounds through PSoundManager's UI source and registers back-key handlers with PBackKey.
 * It also manages blind overlays: each helper finds a blind already under the given parent,
 * including inactive ones, or instantiates one from a prefab that Ready loaded from Resources.
 * Static helpers set panel render queues, map game-camera positions to UI-camera positions and
 * push a number to display components in a hierarchy.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public interface IUpdateDisplay
{
    void UpdateDisplay(int _n);
}

public class PUi : MonoBehaviour
{

    #region Variables
    static private PUi mIns;

    private AudioClip _audioClick;
    private AudioClip _audioMenuOpen;
    private AudioClip _audioMenuClose;

	private static GameObject mResBackBlind;
	private static GameObject mResFrontBlind;

    #endregion

    #region Initialize & Destroy

    public static PUi ins
    {
        get { return mIns; }
    }

    public static PUi Create()
    {
        if (mIns == null)
        {
            GameObject go = new GameObject("PUi");
            // PCore.ins must already exist, or this parent assignment throws.
            go.transform.SetParent(PCore.ins.transform);
            mIns = go.AddComponent<PUi>();
            // Loads the blind prefabs that the blind helpers below instantiate; they fail if this
            // has not run.
            PUi.Ready();
            mIns.LoadClickSound();

        }
        return mIns;
    }

    void OnDestroy()
    {
        if (mIns == this)
            mIns = null;
    }

    void LoadClickSound()
    {
        _audioClick = Resources.Load<AudioClip>("Audio/click");
        _audioMenuClose = Resources.Load<AudioClip>("Audio/window_close");

        // The open sound reuses the close clip, so both cues sound the same.
        _audioMenuOpen = _audioMenuClose;
    }

    /// <summary>
    /// 기본 클릭 사운드 실행
    /// </summary>
    public void PlayAudioClick()
    {
        PSoundManager.ins.PlayUiSound(_audioClick);
    }

    /// <summary>
    /// 설정된 클릭 사운드 실행
    /// </summary>
    public void PlayAudioClick(AudioClip _clip)
    {
        PSoundManager.ins.PlayUiSound(_clip);
    }

    /// <summary>
    /// 다이얼로그 창이 열릴때 나는 소리
    /// </summary>
    public void PlayAudioUiOpen()
    {
        PSoundManager.ins.PlayUiSound(_audioMenuOpen);
    }

    /// <summary>
    /// 다이얼로그 창이 닫힐때 나는 소리
    /// </summary>
    public void PlayAudioUiClose()
    {
        PSoundManager.ins.PlayUiSound(_audioMenuClose);
    }

    /// <summary>
    /// UIPanel 설정을 진행한다
    /// </summary>
    /// <param name="go"></param>
    public static void ReadyPanel(GameObject go)
    {
        UIPanel panel = go.GetComponent<UIPanel>();
        panel.renderQueue = UIPanel.RenderQueue.StartAt;
        // Render order comes from the panel's depth offset from 3000, e.g. depth 5 gives a
        // starting queue of 3005. The panel needs at least one child, which is activated.
        panel.startingRenderQueue = 3000 + panel.depth;
        go.transform.GetChild(0).gameObject.SetActive(true);
    }



    #endregion

	public void BackKeyOn(int _depth, Action on)
	{
		PBackKey.ins.AddOnClose(_depth, on);
	}

    public void BackKeyOff(Action on)
    {
        if (PBackKey.ins != null)
        {
            PBackKey.ins.RemoveOnClose(on);
        }
    }

    #region 백블라인드
    public static void Ready()
    {
		if (mResBackBlind == null)
		{
			mResBackBlind = Resources.Load<GameObject>("PUi/BackBlind");
		}
		if (mResFrontBlind == null)
		{
			mResFrontBlind = Resources.Load<GameObject>("PUi/FrontBlind");
		}
    }

	public static Vector3 GameWorldToUiWorld(Vector3 gameWorld)
	{
		// The screen point's z is the distance from the game camera, and ScreenToWorldPoint reuses
		// it as the distance in front of the UI camera.
		Vector3 uiScreenPos = PGameCam.ins.cam.WorldToScreenPoint(gameWorld);
		Vector3 uiPos = PUiCam.ins.cam.ScreenToWorldPoint(uiScreenPos);

		return uiPos;
	}

	/// <summary>
	/// White 버튼 활성화
	/// </summary>
	public void BackBlindOnWhite(Transform parent, Action onTouch)
	{
		// Searching inactive children too means a blind that was hidden earlier is reused, so each
		// parent gets at most one.
		PUiBackBlind blind = parent.GetComponentInChildren<PUiBackBlind>(true);

		if (blind == null)
		{
			blind = Instantiate(mResBackBlind).GetComponent<PUiBackBlind>();

			PUtil.InitTransform(blind.transform, parent);
		}

		// Replaces any previous handler rather than adding to it.
		blind.onTouch = onTouch;
		blind.ActiveWhite(true);
	}

    /// <summary>
    /// Back 버튼 활성화
    /// </summary>
    public void BackBlindOn(Transform parent, Action onTouch, bool _animation = true)
    {
        PUiBackBlind blind = parent.GetComponentInChildren<PUiBackBlind>(true);

        if (blind == null)
        {
            blind = Instantiate(mResBackBlind).GetComponent<PUiBackBlind>();

			PUtil.InitTransform(blind.transform, parent);
        }

        blind.onTouch = onTouch;
        blind.Active(true, _animation);
    }

    /// <summary>
    /// Back 버튼 비활성화
    /// </summary>
    public void BackBlindOff(Transform parent, bool _animation = true)
    {
        PUiBackBlind blind = parent.GetComponentInChildren<PUiBackBlind>(true);

        if (blind == null)
        {
            return;
        }

        // The handler is cleared before the fade-out, so a touch during the fade does nothing.
        blind.onTouch = null;

        if (blind != null)
        {
            blind.Active(false, _animation);
        }
    }

	/// <summary>
	/// White 버튼 비활성화
	/// </summary>
	public void BackBlindOffWhite(Transform parent)
	{
		PUiBackBlind blind = parent.GetComponentInChildren<PUiBackBlind>(true);

		if (blind != null)
		{
			blind.onTouch = null;
			blind.ActiveWhite(false);
		}
	}

    /// <summary>
    /// FrontBlind On
    /// </summary>
    public void FrontBlindOn(int _depth, Transform parent)
    {
        PUiFrontBlind blind = parent.GetComponentInChildren<PUiFrontBlind>(true);

        if (blind == null)
        {
            blind = Instantiate(mResFrontBlind).GetComponent<PUiFrontBlind>();

			PUtil.InitTransform(blind.transform, parent);
        }

        if (blind != null)
        {
            blind.Active(_depth);
        }
    }

    /// <summary>
    /// FrontBlind Off
    /// </summary>
    public void FrontBlindOff(Transform parent)
    {
        PUiFrontBlind blind = parent.GetComponentInChildren<PUiFrontBlind>(true);
        // Expects a FrontBlind to exist under the parent; FrontBlindOn creates one.
        blind.InActive();
    }
    #endregion

    public static void UpdateDisplay(Transform _tn, int _n)
    {
        // Includes inactive children, so hidden components are also updated.
        IUpdateDisplay[] ll = _tn.GetComponentsInChildren<IUpdateDisplay>(true);
        foreach (var i in ll)
        {
            i.UpdateDisplay(_n);
        }
    }
    public static void UpdateDisplay_HeroInfo(Transform _tn, int _heroId)
    {
        // Uses the default search, which skips inactive children, unlike UpdateDisplay above.
        Leaf_HeroInfo[] ll = _tn.GetComponentsInChildren<Leaf_HeroInfo>();
        foreach (var i in ll)
        {
            i.UpdateDisplay(_heroId);
        }
    }
}
