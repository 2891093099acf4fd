/*
 * Fills the exit dialog's label. Every login mode, whether GUEST, GOOGLE_PLAY, GAME_CENTER or any
 * other, gets the same message id.
 */
using UnityEngine;

public class UiAskItem_Exit : MonoBehaviour
{

    public UILabel lbText;

   

    public void UpdateDisplay()
    {
        switch (LoginHelper.Mode)
        {
            case LoginMode.GUEST:
            case LoginMode.GOOGLE_PLAY:
            case LoginMode.GAME_CENTER:

                lbText.text = DicMsg.ToMsg(20366);

                break;
            default:
                lbText.text = DicMsg.ToMsg(20366);
                break;
        }
    }
}
