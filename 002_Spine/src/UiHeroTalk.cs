/*
 * Plays a two-line face-off dialogue between a player hero and an enemy hero, one line per side.
 * SetData must run first: it loads both talk entries, spawns the two faces under their anchors and
 * resets the highlight and message-box flags. BringIn then activates the panel, routes the back
 * key and back blind to OnNext, and starts CoNext. CoNext shows the current line, tints the
 * speaker white and the other face gray, and starts CoAutoNext to advance after a delay. OnNext
 * steps through the list and calls DissMiss after the last entry; its coroutine plays the exit
 * groups and deactivates the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiHeroTalk : MonoBehaviour
{
    public UIPanel uiPanel;
    public Transform body;
    public UILabel lbPlayerMessage;
    public UILabel lbEnemyMessage;
    public UILabel lbPlayerName;
    public UILabel lbEnemyName;

    /// <summary>
    /// Set by BringIn and invoked when dismissal begins, from either CoDissMiss or DissMissNow.
    /// </summary>
    Action mOnStartDissMiss;
    /// <summary>
    /// Track which message box is shown, so CoNext plays a show or hide group only when the speaker
    /// changes.
    /// </summary>
    bool mPlayerMessageOpen;
    bool mEnemyMessageOpen;
    /// <summary>
    /// Cleared by BringIn so each session replays the opening face and vs animation once.
    /// </summary>
    bool mIsOpenFace;

    int mPlayerId;
    int mEnemyId;
    int mTalkId;

    public Transform tnPlayerFace;
    public Transform tnEnemyFace;
    GameObject mPlayerFace;
    GameObject mEnemyFace;

    /// <summary>
    /// After SetData this holds two entries, player talk at index 0 and enemy talk at index 1;
    /// mTalkIndex is the entry on screen.
    /// </summary>
    List<InfoSingleBattleTalk> mTalkList;
    int mTalkIndex;
    /// <summary>
    /// True while a face is tinted white rather than gray; CoNext compares these so a tint group
    /// plays only on a change.
    /// </summary>
    bool mPlayerWhite = true;
    bool mEnemyWhite = true;
    int mTalkIdA;
    int mTalkIdB;

    static public UiHeroTalk ins { get; private set; }

    /// <summary>
    /// Raised at the end of BringIn; the empty default delegate lets it be invoked without a null
    /// check.
    /// </summary>
    public event Action onBringInEnd = delegate { };
    /// <summary>
    /// While locked, CoAutoNext stops counting time, so the auto-advance pauses instead of
    /// restarting.
    /// </summary>
    public PLock lockAutoNext = new PLock();

    void Awake()
    {
        ins = this;

        uiPanel = gameObject.GetComponent<UIPanel>();

        body.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits one frame after Awake, then hides the object until BringIn reactivates it.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public void BringIn(Action _onStartDissMiss)
    {
        mOnStartDissMiss = _onStartDissMiss;

        gameObject.SetActive(true);

        // Both the back key and a tap on the back blind call OnNext, so either one advances the
        // dialogue.
        PUi.ins.BackKeyOn(uiPanel.depth, OnNext);
        PUi.ins.BackBlindOn(transform, OnNext, true);
        mIsOpenFace = false;

        PGGroupPlayer.Play(body, "__bring_in_init");
        PGGroupPlayer.Play(body, "__cinema_blind_bringin");
        onBringInEnd();

        StartCoroutine(CoNext());
    }

    /// <summary>
    /// Counts 2 seconds of unscaled time, skipping frames while lockAutoNext is locked, then
    /// advances; a 0.5 s lock makes the wait 2.5 s. OnNext's StopAllCoroutines cancels this when
    /// the user advances first.
    /// </summary>
    IEnumerator CoAutoNext()
    {
        var _elapseTime = 0f;

        while (_elapseTime < 2f)
        {
            if (!lockAutoNext.isLock)
            {
                _elapseTime += Time.unscaledDeltaTime;
            }
            yield return null;
        }

        OnNext();
    }

    IEnumerator CoNext()
    {
        // The front blind stays on through the transition and is lifted only after the 0.3 s wait
        // below.
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        var _talk = mTalkList[mTalkIndex];
        // First entry only: shows both faces, waits 0.5 s, plays the vs group and waits 1 s more
        // before any text, all in real time.
        if (!mIsOpenFace)
        {
            mIsOpenFace = true;

            PGGroupPlayer.Play(body, "__left_hero_white");
            PGGroupPlayer.Play(body, "__left_show");
            // Both faces play white here, so both flags are set to match.
            mPlayerWhite = true;
            mEnemyWhite = true;

            PGGroupPlayer.Play(body, "__right_hero_white");
            PGGroupPlayer.Play(body, "__right_show");

            yield return new WaitForSecondsRealtime(0.5f);

            PGGroupPlayer.Play(body, "__vs_bringin");

            yield return new WaitForSecondsRealtime(1f);
        }

        // An entry whose heroId matches the player uses the left side; any other heroId is shown
        // on the right as the enemy.
        if (_talk.heroId == mPlayerId)
        {
            lbPlayerName.text = DicMsg.ToMsg(mPlayerId);
            // message holds a numeric message key; int.Parse throws if it is not an integer.
            lbPlayerMessage.text = DicMsg.ToMsg(int.Parse(_talk.message));

            if (!mPlayerWhite)
            {
                mPlayerWhite = true;
                PGGroupPlayer.Play(body, "__left_hero_white");
            }

            if (!mPlayerMessageOpen)
            {
                mPlayerMessageOpen = true;
                PGGroupPlayer.Play(body, "__left_msgbox_show");
            }

            if (mEnemyMessageOpen)
            {
                mEnemyMessageOpen = false;
                PGGroupPlayer.Play(body, "__right_msgbox_hide");
            }

            if (mEnemyWhite)
            {
                mEnemyWhite = false;
                PGGroupPlayer.Play(body, "__right_hero_gray");
            }
        }
        else
        {
            lbEnemyName.text = DicMsg.ToMsg(mEnemyId);
            lbEnemyMessage.text = DicMsg.ToMsg(int.Parse(_talk.message));

            if (mPlayerWhite)
            {
                mPlayerWhite = false;
                PGGroupPlayer.Play(body, "__left_hero_gray");
            }

            if (mPlayerMessageOpen)
            {
                mPlayerMessageOpen = false;
                PGGroupPlayer.Play(body, "__left_msgbox_hide");
            }

            if (!mEnemyMessageOpen)
            {
                mEnemyMessageOpen = true;
                PGGroupPlayer.Play(body, "__right_msgbox_show");
            }

            if (!mEnemyWhite)
            {
                mEnemyWhite = true;
                PGGroupPlayer.Play(body, "__right_hero_white");
            }
        }

        yield return new WaitForSecondsRealtime(0.3f);

        PUi.ins.FrontBlindOff(transform);

        StartCoroutine(CoAutoNext());
    }

    public void OnSkip()
    {
        StopAllCoroutines();
        DissMiss();
    }

    /// <summary>
    /// Stops the current step or auto-advance, then moves on; with two entries, a call while index
    /// 1 is shown makes it 2 and dismisses.
    /// </summary>
    public void OnNext()
    {
        StopAllCoroutines();

        PUi.ins.PlayAudioClick();

        ++mTalkIndex;
        if (mTalkIndex < mTalkList.Count)
        {
            StartCoroutine(CoNext());
        }
        else
        {
            DissMiss();
        }
    }

    public void DissMiss()
    {
        // Does nothing once the object is inactive, so repeated calls do not replay the exit.
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            StartCoroutine(CoDissMiss());
        }
    }

    /// <summary>
    /// Skips the exit animation: releases the front blind and back key, fires the dismiss callback
    /// and deactivates at once.
    /// </summary>
    public void DissMissNow()
    {
        if (gameObject.activeSelf)
        {
            PUi.ins.FrontBlindOff(transform);
            PUi.ins.BackKeyOff(OnNext);

            if (mOnStartDissMiss != null)
                mOnStartDissMiss();

            gameObject.SetActive(false);
        }
    }

    IEnumerator CoDissMiss()
    {
        // The callback fires before the exit groups start, not after the panel hides.
        if (mOnStartDissMiss != null)
            mOnStartDissMiss();

        CleanFace();

        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        PGGroupPlayer.Play(body, "__left_hide");
        PGGroupPlayer.Play(body, "__right_hide");
        PGGroupPlayer.Play(body, "__right_msgbox_hide");
        PGGroupPlayer.Play(body, "__cinema_blind_dissmiss");
        PGGroupPlayer.Play(body, "__vs_dissmiss");
        PUi.ins.BackBlindOff(transform, true);

        yield return new WaitForSecondsRealtime(0.3f);

        // Input hooks are released only after the 0.3 s exit wait, just before the object is
        // hidden.
        PUi.ins.BackKeyOff(OnNext);
        PUi.ins.FrontBlindOff(transform);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Speakers come from the entries themselves: the player id is the heroId of talk A and the
    /// enemy id that of talk B. Must run before BringIn, since CoNext reads mTalkList.
    /// </summary>
    public void SetData(int _talkId_a, int _talkId_b)
    {
        mTalkIdA = _talkId_a;
        mTalkIdB = _talkId_b;
        mPlayerId = DicSingleBattleTalk.dicData[mTalkIdA].heroId;
        mEnemyId = DicSingleBattleTalk.dicData[mTalkIdB].heroId;

        // Destroys faces from an earlier call before spawning new ones.
        CleanFace();

        var a = DicHero.dicData[mPlayerId];
        mPlayerFace = IxvedexHero.GetSingleBattleUiFace(a.id, tnPlayerFace);

        var b = DicHero.dicData[mEnemyId];
        mEnemyFace = IxvedexHero.GetSingleBattleUiFace(b.id, tnEnemyFace);

        mTalkList = new List<InfoSingleBattleTalk>();
        mTalkList.Add(DicSingleBattleTalk.dicData[mTalkIdA]);
        mTalkList.Add(DicSingleBattleTalk.dicData[mTalkIdB]);
        mTalkIndex = 0;
        mPlayerWhite = false;
        mEnemyWhite = false;
        mPlayerMessageOpen = false;
        mEnemyMessageOpen = false;
    }

    /// <summary>
    /// DestroyImmediate removes the faces within the same frame rather than at its end.
    /// </summary>
    void CleanFace()
    {
        if (mPlayerFace != null)
        {
            DestroyImmediate(mPlayerFace);
            mPlayerFace = null;
        }
        if (mEnemyFace != null)
        {
            DestroyImmediate(mEnemyFace);
            mEnemyFace = null;
        }
    }
}
