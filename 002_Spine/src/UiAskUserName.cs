/*
 * Name-entry dialog. BtnYes validates the typed name locally with UserNameChecker and reports a
 * failure through UiAsk. A valid name is sent to the server behind UiSuperBlind.
 * OnResultSetUserName then either stores the name and closes, or shows the server's message and
 * leaves the dialog open for another try. Closing always ends by calling
 * TitleScene.ins.In_HelloPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiAskUserName : MonoBehaviour
{

    public static UiAskUserName ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;
    public PInOutAnimation inOutAnimation;


    [Header("이름 인풋")]
    public UIInput inputName;

    private void Awake()
    {
        ins = this;
        
        body.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }


    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }




    public void BringIn()
    {
        gameObject.SetActive(true);
        StartCoroutine(BringInRoutine());
    }




    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();

        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);
        PUi.ins.BackBlindOn(transform, BtnCancel, true);





        inOutAnimation.ResetForBringIn();
        yield return null;

        inOutAnimation.BringIn();

        yield return new WaitWhile(() => inOutAnimation.isPlaying);

        PUi.ins.FrontBlindOff(transform);

    }




    /// <summary>
    /// This method has an empty body, so the back key and back blind bound to it do not close this
    /// dialog.
    /// </summary>
    public void BtnCancel()
    { }


    public void BtnYes()
    {
        PUi.ins.PlayAudioClick();

        string _enterName = inputName.value;


        ToUserNameResult _result = UserNameChecker.CanUse_ToUserName(_enterName);
        if (_result != ToUserNameResult.SUCCESS)
        {
            UiAsk.ins.SetInfo_SetUserNameFail(IxvedexErrMessage.ToMsg(_result));
            UiAsk.ins.BringIn(null);
        }
        else
        {
            // The super blind is keyed by this object and is removed again in OnResultSetUserName.
            UiSuperBlind.ins.BringIn(gameObject);
            NetManager2.Get().Send_SetUserName(DataManager.gameId, _enterName, OnResultSetUserName);
        }
        
    }


    private void OnResultSetUserName(PResult _result)
    {

        UiSuperBlind.ins.DissMiss(gameObject);

        if (_result.isSuccess == true)
        {
            // The stored name comes from the server's reply data rather than from the typed text.
            DataManager.userName = (_result.extraData as ServerData_SetUserName).userName;

            DissMiss();
        }
        else
        {
            

            UiAsk.ins.SetInfo_SetUserNameFail(_result.GetMessage());
            UiAsk.ins.BringIn(null);
        }
    }

    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }

    IEnumerator DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();

        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.BackBlindOff(transform, true);





        PUi.ins.FrontBlindOn(uiPanel.depth, transform);
        inOutAnimation.DissMiss();
        yield return new WaitWhile(() => inOutAnimation.isPlaying);
        PUi.ins.FrontBlindOff(transform);
        gameObject.SetActive(false);

        // Runs after the object has been hidden.
        TitleScene.ins.In_HelloPlayer();
    }

}
