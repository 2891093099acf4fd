/*
 * A singleton reward effect that shows one of four rewards: a hero face, a relic, jewels or a
 * grade-up stone. Each BringIn variant activates the window and sets its display, then
 * BringInRoutine turns on the back blind and fires the body Animator's "play" trigger. It waits
 * the length of the "heroGet" clip in real time and then dismisses. BtnClose, given to the back
 * blind, has an empty body, so the effect closes only when that wait ends.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class UiEffectHeroGet : MonoBehaviour
{
    public static UiEffectHeroGet ins { get; private set; }

    public UIPanel uiPanel;
    public Transform mBody;
    private Animator mAnim;

    public GameObject goGradeUpStone;
    public GameObject goJem;
    public GameObject goRelic;
    public UILabel lbText;

    public Transform holdHeroFace;
    public GameObject heroFace;

    private void Awake()
    {
        ins = this;
        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        mAnim = mBody.GetComponent<Animator>();
        gameObject.SetActive(false);

    }
    private void OnDestroy()
    {
        ins = null;
    }

    public void BringIn(int _heroId)
    {
        gameObject.SetActive(true);
        SetDisplay_Hero(_heroId); // 원래 하던 연출
        StartCoroutine(BringInRoutine());
    }
    public void BringInRelic(int _id)
    {
        gameObject.SetActive(true);
        SetDisplay_Relic(_id);
        StartCoroutine(BringInRoutine());
    }
    public void BringInJem()
    {
        gameObject.SetActive(true);
        SetDisplay_Jem(); // 원래 하던 연출
        StartCoroutine(BringInRoutine());
    }
    public void BringInGradeUpStone()
    {
        gameObject.SetActive(true);
        SetDisplay_GradeUpStone(); // 원래 하던 연출
        StartCoroutine(BringInRoutine());
    }

    IEnumerator BringInRoutine()
    {
        PUi.ins.BackBlindOn(transform, BtnClose, true);
        PlayAnimation_HeroGet();
        // The realtime wait keeps the effect at the clip length even when the time scale is
        // changed or zero.
        yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength(mAnim, "heroGet"));
        DissMiss();
    }

    void DissMissRoutine()
    {
        PUi.ins.BackBlindOff(transform, true);
        gameObject.SetActive(false);
    }
    public void DissMiss()
    {
        DissMissRoutine();
    }
    public void BtnClose()
    {

    }

    public void SetDisplay_GradeUpStone()
    {
        goGradeUpStone.SetActive(true);
        PUtil.SetActive(goRelic, false);
        PUtil.SetActive(goJem, false);
        DestroyHeroFace();

        lbText.text = DicMsg.ToMsg(20027);  // 문구 변경
    }
    public void SetDisplay_Hero(int _heroId)
    {
        goGradeUpStone.SetActive(false);
        PUtil.SetActive(goRelic, false);
        PUtil.SetActive(goJem, false);
        PUi.UpdateDisplay_HeroInfo(transform, _heroId);
        DestroyHeroFace();
        MakeWithAttachHeroFace(_heroId);
    }
    void SetDisplay_Jem()
    {
        PUtil.SetActive(goGradeUpStone, false);
        PUtil.SetActive(goRelic, false);
        PUtil.SetActive(goJem, true);
        DestroyHeroFace();

        lbText.text = DicMsg.ToMsg(20277);
    }
    void SetDisplay_Relic(int _id)
    {
        PUtil.SetActive(goGradeUpStone, false);
        PUtil.SetActive(goRelic, true);
        PUtil.SetActive(goJem, false);
        DestroyHeroFace();

        lbText.text = DicMsg.ToMsg(20170);
    }

    /// <summary>
    /// DestroyImmediate removes the old face at once, so it is gone before a new face is
    /// instantiated under the same holder; clearing the field makes the next call skip it.
    /// </summary>
    void DestroyHeroFace()
    {
        if (heroFace != null)
        {
            DestroyImmediate(heroFace);
            heroFace = null;
        }
    }

    /// <summary>
    /// Loads "hero_face_&lt;id&gt;" from Resources. A missing prefab makes Instantiate throw or
    /// return null, and either way hero_face_1 is used instead, so hero 42 with no prefab shows
    /// face 1.
    /// </summary>
    void MakeWithAttachHeroFace(int _heroId)
    {
        try
        {
            heroFace = Instantiate(Resources.Load<GameObject>("Prefabs/HeroFace_Get/hero_face_" + _heroId), holdHeroFace);
        }
        catch
        {
            heroFace = null;
        }
        if (heroFace == null)
        {
            heroFace = Instantiate(Resources.Load<GameObject>("Prefabs/HeroFace_Get/hero_face_" + 1), holdHeroFace);
        }
    }
    
    void PlayAnimation_HeroGet()
    {
        mAnim.SetTrigger("play");
    }
}
