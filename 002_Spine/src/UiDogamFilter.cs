/*
 * Filter popup for a collection list. The class check boxes and the grade and level radio groups
 * hold the choice being edited, while mFilterSet holds the applied one. BtnOk copies the controls
 * into mFilterSet and refreshes UiHeroPieces' items; BtnCancel puts the controls back from
 * mFilterSet. GetCurrentFilterSet creates mFilterSet from the controls on first use.
 * ResetFilterForTutorial keeps a default snapshot on its first call and restores it on later
 * calls.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiDogamFilter : MonoBehaviour
{
    public static UiDogamFilter ins { get; private set; }

    [Header("바인딩")]
    public GameObject blind;
    public GameObject body;
    public UIPanel uiPanel;

    DogamFilterSet mFilterSetDefault;
    DogamFilterSet mFilterSet;


    [Header("Class")]
    public PCheckBoxGroup checkBoxGroup_class;


    [Header("Grade")]
    public PRadioGroup radioGroup_grade;

    [Header("Level")]
    public PRadioGroup radioGroup_level;



    void Awake()
    {
        ins = this;

        blind.SetActive(true);
        body.SetActive(true);

        this.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }

        // Also drops the back-key registration in case the popup is destroyed while open; the
        // check covers PUi already being gone.
        if (PUi.ins != null)
        {
            PUi.ins.BackKeyOff(BtnCancel);
        }
    }


    // 튜토 하고 초기화
    public void ResetFilterForTutorial()
    {
        // The first call only records the current controls as the default. Later calls copy that
        // default into mFilterSet, which must already exist, and apply it to the controls.
        if(mFilterSetDefault == null)
        {
            mFilterSetDefault = new DogamFilterSet();
            FillCurrentFilterInfo(mFilterSetDefault);
        }
        else
        {
            CopyFilterSet(mFilterSet, mFilterSetDefault);

            RestoreFilter();
        }
    }



    public void BringIn()
    {
        this.gameObject.SetActive(true);

        Leaf_Message.UpdateAll(this.transform);


        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.PlayAudioUiOpen();
    }

    public void DissMiss()
    {
        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.PlayAudioUiClose();
        this.gameObject.SetActive(false);
    }


    public void BtnOk()
    {
        FillCurrentFilterInfo(mFilterSet);

        UiHeroPieces.ins.UpdateDisplay_Items();

        DissMiss();
    }

    public void BtnCancel()
    {
        RestoreFilter();

        DissMiss();
    }

    void RestoreFilter()
    {
        checkBoxGroup_class.Select(mFilterSet.checkedClass);
        radioGroup_grade.RestoreSelect(mFilterSet.checkedStar);
        radioGroup_level.RestoreSelect(mFilterSet.checkedLevel);
    }

    void CopyFilterSet(DogamFilterSet _to, DogamFilterSet _from)
    {
        // The class list is copied into a new list, so later edits to one set leave the other
        // unchanged.
        _to.checkedClass = new List<string>(_from.checkedClass);
        _to.checkedStar = _from.checkedStar;
        _to.checkedLevel = _from.checkedLevel;
    }


    void FillCurrentFilterInfo(DogamFilterSet _filterSet)
    {
        _filterSet.checkedClass = checkBoxGroup_class.checkedItems;
        _filterSet.checkedStar = radioGroup_grade.checkedRadio;
        _filterSet.checkedLevel = radioGroup_level.checkedRadio;
    }

    public DogamFilterSet GetCurrentFilterSet()
    {
        if (mFilterSet == null)
        {
            mFilterSet = new DogamFilterSet();
            FillCurrentFilterInfo(mFilterSet);
        }

        return mFilterSet;
    }




}


public class DogamFilterSet
{
    // 선택 없으면 모두 필터 없다는 뜻
    public List<string> checkedClass = null;
    public string checkedStar = null;
    public string checkedLevel = null;

    /// <summary>
    /// An empty class list means no class filter, so every class passes. Otherwise the class number
    /// is matched as a string; for example, 3 matches "3".
    /// </summary>
    public bool HasClass(int _class)
    {
        if (checkedClass.Count == 0)
            return true;

        return checkedClass.Contains(_class.ToString());
    }

}
