/*
 * Owns all game audio through one persistent GameObject that carries three AudioSources:
 * background music, game effects and UI sounds. Create builds the singleton once and then loads
 * the saved volume and mute settings from PlayerPrefs. Each later change through the properties
 * writes back to PlayerPrefs and raises a change event. Music can switch at once or through a
 * DOTween sequence that fades out, swaps the clip and fades in. PlayEffect_Mix and Update share a
 * clip buffer that suppresses repeats of the same effect until the buffer is cleared.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 오디오 소스는 여기서만 관리된다.
/// 
/// BGM : mAudioBgm
/// Effect : mAudioEffect
/// UI : mAudioUi
/// 
/// </summary>
public class PSoundManager : MonoBehaviour
{
    #region Variables

    public static PSoundManager ins { get; private set; }

    /// <summary>
    /// Holds the clips played by PlayEffect_Mix since the last clear; a clip listed here is
    /// skipped.
    /// </summary>
    private List<AudioClip> mClipBuffer = new List<AudioClip>();

    private AudioSource mAudioBgm;
    private AudioSource mAudioEffect;
    private AudioSource mAudioUi;

    private bool mMuteBgm;
    private bool mMuteEffect;
    private float mVolumeEffect = 1f;
    private float mVolumeBgm = 1f;

    private Sequence mSeqBgmFadeInOut;
    private AudioClip mClipNextBgm;
    public System.Action onChangedMute;
    public System.Action onChangedEffectVolume;

    const float FADE_TIME = 1f;
    const float MIXER_INTERVAL = 0.2f;

    /// <summary>
    /// Starts at 0, so the first clear comes on the first Update after the buffer is first used.
    /// After that it is reset to MIXER_INTERVAL on each clear.
    /// </summary>
    float mRemainToClear;
    bool mSomethingInBuffer;

    #endregion

    #region Initialize & Destroy

    public static PSoundManager Create()
    {
        // Calling Create again returns the existing instance without adding more AudioSources.
        if (ins == null)
        {
            GameObject go = new GameObject("PSoundManager");
            GameObject.DontDestroyOnLoad(go);
            ins = go.AddComponent<PSoundManager>();
            ins.InitAudioSource();
        }

        return ins;
    }

    void OnDestroy()
    {
        // Only the live instance clears the static reference, so destroying some other
        // PSoundManager leaves ins intact.
        if (ins == this)
            ins = null;
    }

    /// <summary>
    /// 오디오 소스는 3개로 나눠짐
    /// 배경음악
    /// 게임 효과음
    /// 버튼,시스템효과음
    /// </summary>
    void InitAudioSource()
    {
        //배경음악 오디오
        mAudioBgm = gameObject.AddComponent<AudioSource>();
        mAudioBgm.playOnAwake = false;
        mAudioBgm.loop = true;

        //게임 효과음
        mAudioEffect = gameObject.AddComponent<AudioSource>();
        mAudioEffect.playOnAwake = false;

        //버튼효과음
        mAudioUi = gameObject.AddComponent<AudioSource>();
        mAudioUi.playOnAwake = false;

        // The sources must exist before these setters run, because each setter writes to them. The
        // volume setters also save and raise events, so loading the settings writes them straight
        // back.
        volumeBgm = GetVolumeBGMFromLocal();
        volumeEffect = GetVolumeEffectFromLocal();
        muteBgm = GetMuteBgmFromLocal();
        muteEffect = GetMuteEffectFromLocal();
    }
    #endregion

    #region Mute Control
    /// <summary>
    /// Bgm 효과음 완전 묵음
    /// </summary>
    public bool Mute
    {
        set
        {
            // Write-only shortcut that sets both mute flags; each flag still saves and raises
            // onChangedMute on its own when its value changes.
            muteBgm = value;
            muteEffect = value;
        }
    }

    /// <summary>
    /// 배경 음악만 꺼짐/켜짐
    /// </summary>
    public bool muteBgm
    {
        get { return mMuteBgm; }
        set
        {
            // An unchanged value returns early, so no save and no onChangedMute event happen.
            if (mMuteBgm == value)
            {
                return;
            }

            mMuteBgm = value;
            mAudioBgm.mute = mMuteBgm;

            SaveMuteBgmToLocal();

            PUtil.Toss(onChangedMute);
        }
    }

    /// <summary>
    /// 효과음과 버튼음만 꺼짐/켜짐
    /// </summary>
    public bool muteEffect
    {
        get { return mMuteEffect; }
        set
        {
            if (mMuteEffect == value)
            {
                return;
            }

            mMuteEffect = value;
            // Muting effects also mutes the UI source, so button sounds follow the effect setting.
            mAudioEffect.mute = mMuteEffect;
            mAudioUi.mute = mMuteEffect;

            SaveMuteEffectToLocal();

            PUtil.Toss(onChangedMute);
        }
    }

    #endregion

    #region Play Control

    /// <summary>
    /// 현재 재생중인 배경음악
    /// </summary>
    public AudioClip clipCurrentBgm
    {
        get
        {
            return mAudioBgm.clip;
        }
    }

    public bool isPlayingBgm
    {
        get { return mAudioBgm.isPlaying; }
    }

    /// <summary>
    /// 배경음악 한곡 무한 재생
    /// 한곡만 무한 반복 재생된다
    /// 다른곡 재생하면 처음곡은 재생 종료
    /// 
    /// </summary>
    public void PlayBgm(AudioClip _clip)
    {
        // Asking for the clip already assigned does nothing, even if it is stopped; StopBGM clears
        // the clip so that the same clip can be started again afterwards.
        if (mAudioBgm.clip == _clip)
            return;

        // Cancels a running fade so its pending swap callback cannot later replace this clip.
        StopFadeInOutProcess();

        mAudioBgm.clip = _clip;
        mAudioBgm.volume = volumeBgm;
        mAudioBgm.Play();
    }

    public void StopBGM()
    {
        mAudioBgm.clip = null;

        StopFadeInOutProcess();

        mAudioBgm.Stop();
       
    }

    private void StopFadeInOutProcess()
    {
        mClipNextBgm = null;
        StopFadeInOutTween();
    }

    private void StopFadeInOutTween()
    {
        if (mSeqBgmFadeInOut != null)
        {
            PUtil.KillSeq(ref mSeqBgmFadeInOut);
        }
    }

    /// <summary>
    /// 배경음악 페이드 인 아웃 재생
    /// </summary>
    public void PlayBgmFade(AudioClip _clip)
    {
        // Returns without restarting when the requested clip is already assigned. A fade is
        // canceled and restarted, and mClipNextBgm is overwritten, so the most recent call decides
        // the clip.
        if ((clipCurrentBgm != null) && (clipCurrentBgm == _clip))
        {
            return;
        }

        mClipNextBgm = _clip;

        StopFadeInOutTween();

        mSeqBgmFadeInOut = DOTween.Sequence();
        // Runs on unscaled time, so the fade still completes while Time.timeScale is 0.
        mSeqBgmFadeInOut.SetUpdate(true);

        // With a clip assigned, the sequence fades 0.5 s to silence, swaps, then fades 0.5 s up (1
        // s total); with no clip it only swaps and fades up, 0.5 s.
        if (mAudioBgm.clip != null)
        {
            // The tween writes the source volume directly through OnChangedBgmVolume and never
            // touches mVolumeBgm, so the saved setting stays as it was; both fades use volumeBgm
            // as it was when the sequence was built.
            mSeqBgmFadeInOut.Append(DOVirtual.Float(volumeBgm, 0f, 0.5f, OnChangedBgmVolume));
        }
        mSeqBgmFadeInOut.AppendCallback(ChangeBgmToNextBgm);
        mSeqBgmFadeInOut.Append(DOVirtual.Float(0f, volumeBgm, 0.5f, OnChangedBgmVolume));
    }

    /// <summary>
    /// 배경음악을 mClipNextBgm으로 변경
    /// DOTween PlayBgmFade 에서 사용
    /// </summary>
    void ChangeBgmToNextBgm()
    {
        // Called from the sequence between the two fades; the source loops by default, so the new
        // clip keeps playing.
        mAudioBgm.clip = mClipNextBgm;
        mAudioBgm.Play();
        mClipNextBgm = null;
    }

    /// <summary>
    /// 배경음악 볼륨 변경시
    ///  DOTween PlayBgmFade 에서 사용
    /// </summary>
    void OnChangedBgmVolume(float _volume)
    {
        mAudioBgm.volume = _volume;
    }

    /// <summary>
    /// 중복 Mix
    /// AudioSource의 PlayOneShot은 FPS가 높을수록 볼륨감소 처리가 된다
    /// FPS가 높을 경우 위 처리 때문에 PlayOneShot을 여러번 사용하면 소리가 줄어들게 된다
    /// 
    /// PlayOneShot을 여러번 사용해야 하는 경우 PlayEffect_Mix를 이용하면 된다
    /// 같은 사운드는 MIXER_INTERVAL 간격으로 버퍼가 초기화될 때까지 중복 재생되지 않는 구조. 
    /// </summary>
    /// <param name="_clip"></param>
    public void PlayEffect_Mix(AudioClip _clip)
    {
        // Example: the same clip sent three times in one frame plays once. Later calls play it
        // again only after Update clears the buffer, roughly every MIXER_INTERVAL of unscaled
        // time.
        if (mClipBuffer.Contains(_clip) == false)
        {
            mSomethingInBuffer = true;
            mClipBuffer.Add(_clip);
            mAudioEffect.PlayOneShot(_clip);
        }
    }

    public void PlayOneShot(AudioClip _clip)
    {
        if (_clip != null)
        {
            mAudioEffect.PlayOneShot(_clip);
        }
    }

    /// <summary>
    /// 유일하게 UI 사운드를 플레이 시킬 수 있는 메서드
    /// </summary>
    /// <param name="_clip"></param>
    public void PlayUiSound(AudioClip _clip)
    {
        if (_clip == null)
        {
            return;
        }

        // The single UI source restarts with each call, so a new UI sound cuts off the one still
        // playing.
        mAudioUi.clip = _clip;
        mAudioUi.Play();
    }
    #endregion

    #region 볼륨 조정

    public float volumeBgm
    {
        get { return mVolumeBgm; }
        set
        {
            mVolumeBgm = value;
            mAudioBgm.volume = mVolumeBgm;
            // Background music volume changes raise the same onChangedEffectVolume event as effect
            // volume.
            PUtil.Toss(onChangedEffectVolume);
            SaveVolumeBgmToLocal();

        }
    }

    public float volumeEffect
    {
        get { return mVolumeEffect; }
        set
        {
            mVolumeEffect = value;
            // The UI source shares the effect volume, just as it shares the effect mute.
            mAudioUi.volume = mVolumeEffect;
            mAudioEffect.volume = mVolumeEffect;
            PUtil.Toss(onChangedEffectVolume);
            SaveVolumeEffectToLocal();

        }
    }

    #endregion

    /// <summary>
    /// Loop를 설정한다
    /// </summary>
    public bool BGMLoop
    {
        set { mAudioBgm.loop = value; }
    }

    void Update()
    {
        if (mSomethingInBuffer)
        {
            // Counts only while something is buffered, using unscaled time so a paused game still
            // clears the buffer.
            mRemainToClear -= Time.unscaledDeltaTime;
            if (mRemainToClear < 0)
            {
                mRemainToClear = MIXER_INTERVAL;
                mClipBuffer.Clear();
                mSomethingInBuffer = false;
            }
        }
    }


    #region Local Save & Load
    const string KEY_VOLUME_BGM = "dl2ai2o2909daBgm";
    const string KEY_VOLUME_EFFECT = "dozdk29d2Effect";

    void SaveVolumeBgmToLocal()
    {
        PlayerPrefs.SetFloat(KEY_VOLUME_BGM, mVolumeBgm);
    }

    void SaveVolumeEffectToLocal()
    {
        PlayerPrefs.SetFloat(KEY_VOLUME_EFFECT, mVolumeEffect);
    }

    const string KEY_MUTE_BGM = "dlieeoai2o2909daBgm";
    const string KEY_MUTE_EFFECT = "do30i39dk29d2Effect";

    void SaveMuteBgmToLocal()
    {
        int saveValue = 0;

        // Mute is stored as 1 for muted and 0 for unmuted.
        if (muteBgm)
        {
            saveValue = 1;
        }

        PlayerPrefs.SetInt(KEY_MUTE_BGM, saveValue);
    }

    void SaveMuteEffectToLocal()
    {
        int saveValue = 0;

        if (muteEffect)
        {
            saveValue = 1;
        }

        PlayerPrefs.SetInt(KEY_MUTE_EFFECT, saveValue);
    }

    float GetVolumeBGMFromLocal()
    {
        float volume = PlayerPrefs.GetFloat(KEY_VOLUME_BGM, 1f);
        return volume;
    }

    float GetVolumeEffectFromLocal()
    {
        float volume = PlayerPrefs.GetFloat(KEY_VOLUME_EFFECT, 1f);
        return volume;
    }

    bool GetMuteBgmFromLocal()
    {
        int mute = PlayerPrefs.GetInt(KEY_MUTE_BGM, 0);
        // Only a stored 1 reads as muted; a missing key gives the default 0, which is unmuted.
        return mute == 1;
    }

    bool GetMuteEffectFromLocal()
    {
        int mute = PlayerPrefs.GetInt(KEY_MUTE_EFFECT, 0);
        return mute == 1;
    }
    #endregion
}
