/*
 * Runs the language picker popup as a single scene instance reached through ins. Awake registers
 * the instance, forces the Body child on and then deactivates the whole object so the popup starts
 * hidden. BringIn shows it and registers the back key and background blind with BtnClose as the
 * close action. Each language button sets the current language, reloads messages through
 * GameBase.Init_Msg, refreshes this popup, the options screen and the top bar, and then closes.
 */
using OBTADOR;
using UnityEngine;

public class UiLanguageSelect : MonoBehaviour
{
    public static UiLanguageSelect ins { get; private set; }

    UIPanel uiPanel;
    Transform mBody;
    void Awake()
    {
        ins = this;
        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        // Clears the static reference only if it still points here, so a newer instance that has
        // replaced it stays registered.
        if (ins == this)
        {
            ins = null;
        }
    }
    public void BringIn()
    {
        gameObject.SetActive(true);
        BringInRoutine();
    }
    public void DissMiss()
    {
        DissMissRoutine();
    }
    public void BtnClose()
    {
        DissMiss();
    }


    private void BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        // Passes the panel depth read in Awake together with BtnClose, so the back key closes this
        // popup.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.BackBlindOn(transform, BtnClose, true);
        UpdateDisplay();
    }
    private void DissMissRoutine()
    {
        PUi.ins.BackBlindOff(transform, true);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
        Leaf_Message.UpdateAll(transform);
    }
    /// <summary>
    /// Every language button repeats the same steps; messages are reloaded before UpdateUis so the
    /// refreshed labels read text in the new language.
    /// </summary>
    public void BtnSelectKOR()
    {
        LocalLanguage.currentLanguage = SystemLanguage.Korean;
        GameBase.Init_Msg();

        UpdateUis();
        DissMiss();
    }
    public void BtnSelectENG()
    {
        LocalLanguage.currentLanguage = SystemLanguage.English;
        GameBase.Init_Msg();

        UpdateUis();
        DissMiss();
    }
    public void BtnSelectCHN()
    {
        LocalLanguage.currentLanguage = SystemLanguage.Chinese;
        GameBase.Init_Msg();

        UpdateUis();
        DissMiss();
    }

    public void BtnSelectJPN()
    {
        LocalLanguage.currentLanguage = SystemLanguage.Japanese;
        GameBase.Init_Msg();

        UpdateUis();
        DissMiss();
    }
    public void BtnSelectFRA()
    {
        LocalLanguage.currentLanguage = SystemLanguage.French;
        GameBase.Init_Msg();

        UpdateUis();
        DissMiss();
    }
    public void BtnSelectGER()
    {
        LocalLanguage.currentLanguage = SystemLanguage.German;
        GameBase.Init_Msg();

        UpdateUis();
        DissMiss();
    }

    void UpdateUis()
    {
        UpdateDisplay();
        // Touches the option and top info screens through their ins references, so both must exist
        // when a language is picked.
        UiOption.ins.UpdateDisplay();
        UiTopInfo.ins.UpdateLanguage();
    }

}
