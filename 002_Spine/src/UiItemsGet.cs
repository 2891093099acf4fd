/*
 * The first In_BringIn after a close clears the old items, shows the popup and hooks the back key
 * and back blind to BtnClose; calls while it is open only append. Each call then rebuilds all rows
 * from mItems. BtnClose unhooks both and hides the popup, leaving the items in place until the
 * next opening.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items-obtained popup: lists the given items, one AntItem2 row each, until closed. Items brought
/// in while it is open are added to the list.
/// </summary>
public class UiItemsGet : MonoBehaviour
{
    public static UiItemsGet ins { get; private set; }

    public UIPanel uiPanel;
    public Transform mBody;
    public UIGrid grid;
    // Template row; hidden, cloned once per item.
    public AntItem2 resItem;

    private List<Data_Item> mItems = new List<Data_Item>();
    private List<AntItem2> mHoldingItems = new List<AntItem2>();

    void Awake()
    {
        ins = this;
        mBody.gameObject.SetActive(true);
        uiPanel = GetComponent<UIPanel>();
        resItem.gameObject.SetActive(false);
        // Awake hides the popup right after setting ins, so its object has to be active when the
        // scene loads or ins stays unset.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_BringIn(Data_Item _item)
    {
        In_BringIn(new List<Data_Item> { _item });
    }

    public void In_BringIn(List<Data_Item> _items)
    {
        if (!gameObject.activeSelf)
        {
            mItems.Clear();
            gameObject.SetActive(true);
            PUi.ins.PlayAudioUiOpen();
            PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
            PUi.ins.BackBlindOn(transform, BtnClose, true);
        }

        if (_items != null)
        {
            mItems.AddRange(_items);
        }
        UpdateDisplay();
    }

    public void BtnClose()
    {
        PUi.ins.BackBlindOff(transform, true);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
    }

    void UpdateDisplay()
    {
        // DestroyImmediate takes the old rows off the grid at once; with Destroy they would still
        // be its children when Reposition runs below.
        for (int i = 0; i < mHoldingItems.Count; i++)
        {
            DestroyImmediate(mHoldingItems[i].gameObject);
        }
        mHoldingItems.Clear();

        for (int i = 0; i < mItems.Count; i++)
        {
            // Example: two items, then three more while open; the second call removes the two rows
            // and builds five.
            AntItem2 _ui = Instantiate(resItem.gameObject, grid.transform).GetComponent<AntItem2>();
            _ui.gameObject.SetActive(true);
            _ui.UpdateItem(mItems[i].itemType, mItems[i].id, mItems[i].count);
            mHoldingItems.Add(_ui);
        }
        grid.Reposition();
    }
}
