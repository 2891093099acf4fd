/*
 * Plays a full-screen effect when a hero reaches a new rating, then hands a stored result back to
 * the caller. BringIn shows the panel above UiSuperBlind, switches on the effect for ratings 1 to
 * 3 and starts BringInRoutine. That routine refreshes the hero views and runs unscaled tweens: a
 * two-second timer for a second sound, a fade of the white backdrop to 0.9, and a progress fill
 * whose completion calls DissMiss. DissMissRoutine waits 0.2 real seconds, hides the panel,
 * releases the blind, turns all effects off and invokes the callback.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiHeroDetail_GradeUp_Panel : MonoBehaviour
{
    #region Singletone

    public static UiHeroDetail_GradeUp_Panel ins
    {
        get;
        private set;
    }

    #endregion

    public UIPanel uiPanel;
    public Transform mBody;

    public float duration;
    public Leaf_HeroInfo_ViewSpineModel_GradeUp leaf;
    public UIProgressBar progressBar;
    public AnimatedAlpha whiteGround;
    public GameObject[] ratingEffects;
    public AudioClip clip;
    public AudioClip clip2;

    public int mHeroId;
    Action<PResult> mOnDissMiss;
    PResult result;

    int mNewRating;
    public Ease ease;
    /// <summary>
    /// Receives the two-second tween's value; that tween exists only to time the second sound.
    /// </summary>
    float temp;

    public Leaf_HeroInfo_ViewSpineModel leafModelView;
    void Awake()
    {
        ins = this;
        this.mBody.gameObject.SetActive(true);

        this.uiPanel = this.gameObject.GetComponent<UIPanel>();
        // The backdrop starts fully transparent so the fade begins from zero.
        this.whiteGround.alpha = 0;
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void BringIn(Action<PResult> _onDissMiss, PResult _result, int _heroId, int _newRating)
    {
        UiSuperBlind.ins.BringIn(this.gameObject);
        this.mOnDissMiss = _onDissMiss;
        this.gameObject.SetActive(true);

        this.result = _result;
        this.mHeroId = _heroId;
        this.mNewRating = _newRating;

        // Rating n turns on ratingEffects[n-1], e.g. rating 3 uses index 2; other ratings show no
        // effect.
        switch (mNewRating)
        {
            case 1:
                ratingEffects[0].SetActive(true);
                break;
            case 2:
                ratingEffects[1].SetActive(true);
                break;
            case 3:
                ratingEffects[2].SetActive(true);
                break;
        }
        
        StartCoroutine(BringInRoutine());
    }

    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }

    #region 루틴

    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();

        UpdateDisplay();

        //Partical 나오는 사운드
        PSoundManager.ins.PlayEffect_Mix(this.clip2);
        // SetUpdate(true) runs these tweens on unscaled time, so they still play when
        // Time.timeScale is zero.
        DOTween.To(delegate (float x)
        {
            temp = x;
        }, 0F, 1F, 2f).SetUpdate(true).OnComplete(delegate ()
        {
            //장비 강화 이펙트 사운드
            PSoundManager.ins.PlayEffect_Mix(this.clip);
        });

        DOTween.To(delegate (float x) { whiteGround.alpha = x; }, 0F, 0.9f, duration).SetEase(this.ease).SetUpdate(true);

        // The bar and backdrop share duration and ease; only the bar's completion closes the
        // panel, so it stays up for duration seconds plus the 0.2-second wait.
        DOTween.To(delegate (float x)
        {
            progressBar.value = x;

        }, 0F, 1F, duration).SetEase(this.ease).SetUpdate(true).OnComplete(delegate ()
        {
            DissMiss();
        });

        yield return null;
    }

    IEnumerator DissMissRoutine()
    {
        //LeafFx의 시간보다 조금 더 기다림
        yield return new WaitForSecondsRealtime(0.2f);
        PUi.ins.PlayAudioUiClose();

        // The remaining lines run in this same frame before the next yield, so the cleanup and
        // callback still happen after the object is deactivated.
        this.gameObject.SetActive(false);


        UiSuperBlind.ins.DissMiss(this.gameObject);

        // Every effect is switched off, not only the one BringIn enabled, so the next opening
        // starts from a clean state.
        for (int i = 0; i < ratingEffects.Length; i++)
        {
            this.ratingEffects[i].SetActive(false);
        }

        if (mOnDissMiss != null)
        {
            mOnDissMiss(result);
        }

        yield return null;
    }

    #endregion







    public void UpdateDisplay()
    {
        Leaf_Message.UpdateAll(this.transform);


        //현재 이미지로 변경하는 Leaf
        if (leafModelView != null)
        {
            // The model view gets the new rating as well as the hero id; this leaf is optional.
            leafModelView.UpdateDisplay(this.mHeroId, this.mNewRating);
        }

        var tempLeafs = this.transform.GetComponentsInChildren<Leaf_HeroInfo>(true);
        foreach (var item in tempLeafs)
        {
            item.UpdateDisplay(this.mHeroId);
        }

        LeafHero.UpdateAll(this.transform, this.mHeroId);

        PUi.UpdateDisplay(this.transform, this.mHeroId);

        // Spine setup runs last, after every view has been given the hero id.
        leaf.OnSpineSetting();
    }
}
