/*
 * Shows the given name-rejection message in the dialog's label.
 */
using UnityEngine;

public class UiAskItem_SetUserNameFail : MonoBehaviour
{

    public UILabel lbMessage;

    public void SetInfo(string _msg)
    {
        lbMessage.text = _msg;
    }

}
