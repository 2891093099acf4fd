/*
 * Fills one help entry from message ids: the key becomes the title and the list becomes the body,
 * one message per line. A click marks its toggle and passes the whole item to UiHelp.
 */
using System.Collections.Generic;
using UnityEngine;

public class Leaf_Help_Item : MonoBehaviour
{
    public int index;

    public UILabel lbTitle;
    public string title;
    public string content;

    public UIToggle toggle;

    public void SetItem(string _key, List<string> _value)
    {
        // int.Parse throws if the key or a list entry is not numeric.
        title = DicMsg.ToMsg(int.Parse(_key));
        for (int i = 0; i < _value.Count; i++)
        {
            // The first entry replaces any earlier content, and later entries are added with a
            // newline. ["10","11"] gives message 10, a newline, then message 11. An empty list
            // keeps the content from the previous call.
            if (i == 0)
            {
                content = DicMsg.ToMsg(int.Parse(_value[i]));
            }
            else
            {
                content += "\n";
                content += DicMsg.ToMsg(int.Parse(_value[i]));
            }
        }

        lbTitle.text = title;
        toggle = GetComponent<UIToggle>();

    }

    public void onClick()
    {
        // toggle is set in SetItem, so SetItem must run before a click.
        toggle.value = true;
        UiHelp.ins.SetContent(this);
    }
}
