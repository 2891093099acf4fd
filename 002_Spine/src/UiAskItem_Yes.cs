/*
 * Puts the message of a single-button dialog into its label.
 */
using UnityEngine;

public class UiAskItem_Yes : MonoBehaviour
{
    public UILabel lbMessage;

    public void SetInfo(string _msg)
    {
        lbMessage.text = _msg;
    }

}
