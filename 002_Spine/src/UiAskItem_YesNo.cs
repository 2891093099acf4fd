/*
 * Puts the message of a two-button dialog into its label.
 */
using UnityEngine;

public class UiAskItem_YesNo : MonoBehaviour
{
    public UILabel lbMessage;

    public void SetInfo(string _msg)
    {  
        lbMessage.text = _msg;
    }
}
