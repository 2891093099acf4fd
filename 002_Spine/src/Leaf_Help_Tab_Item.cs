/*
 * Sets up one help tab from an InfoHelp record. It keeps the tab's key-to-message-list content in
 * the same shape Leaf_Help_Item.SetItem takes, and hands that content to UiHelp when clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class Leaf_Help_Tab_Item : MonoBehaviour
{


    public UILabel lbTitle;
    public int index;

    public Dictionary<string, List<string>> dicContent;

    public UIToggle toggle;

    public void SetItem(InfoHelp _data)
    {
        index = _data.index;
        lbTitle.text = DicMsg.ToMsg(int.Parse(_data.tab));
        dicContent = _data.content;
        toggle = GetComponent<UIToggle>();
    }

    public void onClick()
    {
        // Relies on SetItem having fetched the toggle.
        toggle.value = true;
        UiHelp.ins.SetContentList(dicContent);
    }
}
