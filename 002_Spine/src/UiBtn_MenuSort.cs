/*
 * Slides the HUD menu between two X positions and keeps that choice in GameSetting.isHide. Awake
 * applies the saved value with no animation. BtnOnClick toggles it with 0.5 s tweens, and
 * BtnImmeOnClick snaps to value 1. A polling coroutine shows one arrow notice whenever any listed
 * notice object is active.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ui메뉴 숨기기 버튼 기능
/// </summary>
public class UiBtn_MenuSort : MonoBehaviour
{
    public GameObject BtnArrow;
    public GameObject ArrowSprite;
    public List<GameObject> NoticeLists; //유물, 퀘스트 ( 노티스가 추가된다면 추가 바람 )
    public GameObject Notice;
    public Vector3 HidePos = new Vector3(380, 0, 0);
    public Vector3 ViewPos = new Vector3(-20, 0, 0);
    public GameObject HideCollider;
    public GameObject ViewCollider;
    
    public static UiBtn_MenuSort ins { get; private set; }
    void Awake()
    {
        ins = this;
        // Value 0 places the arrow at HidePos with no rotation; value 1 places it at ViewPos,
        // turned 180° on Y. Any other value leaves the transforms untouched.
        if (GameSetting.isHide == 0)
        {
            BtnArrow.transform.localPosition = HidePos;
            ArrowSprite.transform.localRotation = Quaternion.identity;
            CollidersCheck(GameSetting.isHide);
        }
        else if (GameSetting.isHide == 1)
        {
            BtnArrow.transform.localPosition = ViewPos;
            ArrowSprite.transform.localRotation = Quaternion.Euler(0, 180, 0);
            CollidersCheck(GameSetting.isHide);
        }

        Notice.SetActive(false);
        // Notice starts hidden until the first check one second later.
        StartCoroutine(CoNoticeCheck());
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    private void CollidersCheck(int _isHide)
    {
        // Exactly one of the two colliders is active. Any value other than 0 counts as 1 here.
        if(_isHide == 0)
        {
            HideCollider.SetActive(true);
            ViewCollider.SetActive(false);
        }
        else
        {
            HideCollider.SetActive(false);
            ViewCollider.SetActive(true);
        }
    }

    public void BtnOnClick()
    {
        // The setting changes right away, but the move and rotation tween over 0.5 s. Only X is
        // tweened, so Y and Z keep their current values.
        if (GameSetting.isHide == 0)
        {
            GameSetting.isHide = 1;
            BtnArrow.transform.DOLocalMoveX(ViewPos.x, 0.5f);
            ArrowSprite.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 180, 0), 0.5f);
            CollidersCheck(GameSetting.isHide);
        }
        else if (GameSetting.isHide == 1)
        {
            GameSetting.isHide = 0;
            BtnArrow.transform.DOLocalMoveX(HidePos.x, 0.5f);
            ArrowSprite.transform.DOLocalRotateQuaternion(Quaternion.identity, 0.5f);
            CollidersCheck(GameSetting.isHide);
        }
    }

    /// <summary>
    /// Forces value 1 with no tween, the same pose Awake uses for 1.
    /// </summary>
    public void BtnImmeOnClick()
    {
        GameSetting.isHide = 1;
        BtnArrow.transform.localPosition = ViewPos;
        ArrowSprite.transform.localRotation = Quaternion.Euler(0, 180, 0);
        CollidersCheck(GameSetting.isHide);
    }

    /// <summary>
    /// 유물, 에픽던전, 퀘스트, 우편물 노티스 체크
    /// </summary>
    IEnumerator CoNoticeCheck()
    {
        while(true)
        {
            yield return new WaitForSecondsRealtime(1f);
            int _count = 0;
            // Stops at the first active notice, so _count is only 0 or 1. Example: with three
            // notices and only the second active, _count becomes 1 and the arrow notice shows.
            for(int i = 0; i < NoticeLists.Count; i++)
            {
                if(NoticeLists[i].activeSelf)
                {
                    _count += 1;
                    break;
                }
            }
            if(_count > 0)
            {
                Notice.SetActive(true);
            }
            else
            {
                // An empty NoticeLists keeps the notice hidden.
                Notice.SetActive(false);
            }
        }
    }

}
