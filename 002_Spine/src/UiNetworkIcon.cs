/*
 * Message panel shown and hidden at once, without animation. BringIn sets the label, activates the
 * panel and registers a back blind and a back key bound to BtnClose; DissMiss removes both and
 * hides the panel.
 */
using UnityEngine;

public class UiNetworkIcon : MonoBehaviour
{
    public static UiNetworkIcon ins { get; private set; }

    UIPanel uiPanel;
    Transform mBody;

    public UILabel lbMessage;

    #region Unity
    void Awake()
    {
        ins = this;

        // Needs a direct child named "Body"; otherwise Transform.Find returns null and the next
        // line throws.
        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    #endregion

    public void BringIn(string _msg)
    {
        lbMessage.text = _msg;

        gameObject.SetActive(true);
        BringInRoutine();
    }

    public void DissMiss()
    {
        DissMissRoutine();
    }

    /// <summary>
    /// Empty, so the back key and a tap on the back blind do nothing; only DissMiss closes the
    /// panel.
    /// </summary>
    public void BtnClose()
    {
    }

    void BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.BackBlindOn(transform, BtnClose, true);

        UpdateDisplay();
    }

    void DissMissRoutine()
    {
        PUi.ins.BackBlindOff(transform, true);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);

        gameObject.SetActive(false);
    }


    public void UpdateDisplay()
    {
    }
}
