/*
 * Plays a box-opening animation after a shop purchase, then hands the received item list back to
 * the caller. BringIn shows the panel over UiSuperBlind, picks a box sprite and an effect from the
 * index, and starts BringInRoutine. That routine triggers the animator and a sound, swaps the
 * sprite to its "_open" variant with a second sound after 2.5 unscaled seconds, and fades the
 * backdrop to 0.9 over duration, closing when the fade ends. DissMissRoutine waits 0.2 real
 * seconds, hides the panel, releases the blind, switches every effect off and returns the items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

public class UiShop_Open_Panel : MonoBehaviour
{
    #region Singletone

    public static UiShop_Open_Panel ins
    {
        get;
        private set;
    }

    #endregion

    public UIPanel uiPanel;
    public Transform mBody;

    public float duration;
    public Leaf_Shop_Open_View leaf;
    public AnimatedAlpha whiteGround;
    public UISprite boxSprite;

    public GameObject[] ratingEffects;
    public Animator anim;
    public AudioClip clip;
    public AudioClip clip2;

    Action<List<Data_Item>> mOnDissMiss;
    List<Data_Item> items;
    public Ease ease;

    float temp;
    void Awake()
    {
        ins = this;
        this.mBody.gameObject.SetActive(true);

        this.uiPanel = this.gameObject.GetComponent<UIPanel>();
        // The backdrop starts transparent so the fade begins at zero.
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

    public void BringIn(int _index, Action<List<Data_Item>> _onDissMiss, List<Data_Item> _items)
    {
        UiSuperBlind.ins.BringIn(this.gameObject);
        this.mOnDissMiss = _onDissMiss;
        this.gameObject.SetActive(true);
        this.items = _items;

        // Indices 1, 2, 4 and 5 use the "_c" box with effect 0; 6 uses "_r" with effect 1; 3 and 7
        // to 10 use "_s" with effect 2. Any other index leaves the sprite and effects unchanged.
        switch (_index)
        {
            //일반
            case 1:
                this.boxSprite.spriteName = "shop_dir_box_c";
                this.ratingEffects[0].SetActive(true);
                break;
            //희귀
            case 2:
            case 4:
            case 5:
                this.boxSprite.spriteName = "shop_dir_box_c";
                this.ratingEffects[0].SetActive(true);
                break;
                //전설
            case 6:
                this.boxSprite.spriteName = "shop_dir_box_r";
                this.ratingEffects[1].SetActive(true);
                break;
                //신화
            case 3:
            case 7:
            case 8:
            case 9:
            case 10:
                this.boxSprite.spriteName = "shop_dir_box_s";
                this.ratingEffects[2].SetActive(true);
                break;

            default:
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
        anim.SetTrigger("bring_In");
        //장비 상자 사운드
        PSoundManager.ins.PlayEffect_Mix(this.clip);
        DOTween.To(delegate (float x)
        {
            // Receives the value of a timer tween whose only job is to run the completion after
            // 2.5 unscaled seconds.
            temp = x;
        }, 0F, 1F, 2.5f).SetUpdate(true).OnComplete(delegate ()
        {
            // Appends the suffix to the current name, e.g. "shop_dir_box_r" becomes
            // "shop_dir_box_r_open".
            boxSprite.spriteName += "_open";

            //장비 상자 등장과 함께 빛나는 사운드
            PSoundManager.ins.PlayEffect_Mix(this.clip2);
        });

        // Closing is tied to this fade alone, so the panel stays up for duration seconds plus the
        // 0.2-second wait, regardless of the 2.5-second sprite timer.
        DOTween.To(delegate (float x) { whiteGround.alpha = x; }, 0F, 0.9f, duration).SetEase(this.ease).SetUpdate(true).OnComplete(delegate ()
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
        

        // The lines below run in the same frame before the next yield, so cleanup and the callback
        // still happen after deactivation.
        this.gameObject.SetActive(false);


        UiSuperBlind.ins.DissMiss(this.gameObject);

        // All effects are switched off, not only the one chosen, so the next opening starts clean.
        for (int i = 0; i < ratingEffects.Length; i++)
        {
            this.ratingEffects[i].SetActive(false);
        }

        if (mOnDissMiss != null)
        {
            // Returns the same list that was passed to BringIn.
            mOnDissMiss(items);
        }

        yield return null;
    }

    #endregion


    public void UpdateDisplay()
    {
        Leaf_Message.UpdateAll(this.transform);
        var tempLeafs = this.transform.GetComponentsInChildren<Leaf_HeroInfo>(true);
        
        // Message labels are refreshed first, then the spine view is set up.
        leaf.OnSpineSetting();
    }
}
