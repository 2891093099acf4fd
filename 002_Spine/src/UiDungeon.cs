/*
 * Dungeon list screen. On first opening it clones the hidden resItem template once per DicDungeon
 * entry into the grid, then refreshes every item each time it is shown. Opening also resets the
 * scroll and shows the inner top bar titled from DicMsg, with BtnCancel as its close action.
 * DissMiss removes that bar with the same callback and hides the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiDungeon : MonoBehaviour
{
    public static UiDungeon ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;
    public GameObject resItem;
    public UIGrid grid;
    public UIScrollView scrollView;

    List<UiDungeonItem> mItems = new List<UiDungeonItem>();




    void Awake()
    {
        ins = this;
        
        body.gameObject.SetActive(true);

        resItem.SetActive(false);

        this.gameObject.SetActive(false);
    }

    public void BringIn()
    {
        this.gameObject.SetActive(true);
        PUi.ins.PlayAudioUiOpen();

        UpdateDisplay();
        scrollView.ResetPosition();
        UiInnerTopInfo.Ins.BringIn(DicMsg.ToMsg(20324), BtnCancel);
    }

    public void UpdateDisplay()
    {
        MakeItems();

        foreach (var v in mItems)
            v.UpdateDisplay();
    }

    void MakeItems()
    {
        // Items are built only while the list is empty. Later calls reuse them, so entries added
        // to DicDungeon afterwards get no row.
        if (mItems.Count == 0)
        {
            foreach (var v in DicDungeon.dicData)
            {
                int dungeonId = v.Key;

                GameObject resItemClone = Instantiate(resItem, grid.transform);
                resItemClone.SetActive(true);

                UiDungeonItem item = resItemClone.GetComponent<UiDungeonItem>();
                mItems.Add(item);

                item.SetId(dungeonId);
            }

            grid.Reposition();
            scrollView.ResetPosition();
        }
    }











    public void BtnCancel()
    {
        DissMiss();
    }

    public void DissMiss()
    {
        UiInnerTopInfo.Ins.DissMiss(BtnCancel);

        PUi.ins.PlayAudioUiClose();
        this.gameObject.SetActive(false);
    }

}
