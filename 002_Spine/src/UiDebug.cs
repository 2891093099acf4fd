/*
 * Debug panel whose buttons read text fields and call data, ticket, network, purchase and save
 * managers. They change gems, stage, gold, grade stones, skill points, heroes and rebirth
 * progress. Awake registers the instance and then destroys the object at once, which also runs
 * OnDestroy and clears the instance. Network buttons show UiSuperBlind while a request runs,
 * remove it in the result callback, and then report through UiAsk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UiDebug : MonoBehaviour
{
    public static UiDebug ins { get; private set; }

    public UIPanel uiPanel;

    public Transform mBody;
    public PInOutAnimation mInOutAnimation;


    public UIInput mInputJem;
    public UIInput mInputStage;
    public UIInput inputDungeonTicket;


    public UIInput inputTestPlay;

    public UIInput inputOverwirte;




    public UIInput mInputGold;
    public UIInput mInputGradeStone;
    public UIInput mInputSkillPoint;

    public UIInput mInputGetHero;

    public UIInput inputSetStoryRebirth;


    void Awake()
    {
        ins = this;

      

        // The panel removes itself on its first Awake, so OnDestroy runs right away and ins ends
        // up null.
        DestroyImmediate(this.gameObject);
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
        this.gameObject.SetActive(true);
        StartCoroutine(BringInRoutine());
    }

    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }

    


    public void BtnCancel()
    {
        DissMiss();
    }




    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);

        PUi.ins.FrontBlindOn(uiPanel.depth, this.transform);
        PUi.ins.BackBlindOn(this.transform, BtnCancel);

        mInOutAnimation.ResetForBringIn();
        yield return null;
        mInOutAnimation.BringIn();
        yield return new WaitWhile(() => mInOutAnimation.isPlaying);
        PUi.ins.FrontBlindOff(this.transform);
    }
    IEnumerator DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.BackBlindOff(this.transform);
        PUi.ins.FrontBlindOn(uiPanel.depth, this.transform);
        mInOutAnimation.DissMiss();
        yield return new WaitWhile(() => mInOutAnimation.isPlaying);
        PUi.ins.FrontBlindOff(this.transform);
        this.gameObject.SetActive(false);
    }






    public void BtnSetJem()
    {
        // int.Parse throws on an empty or non-numeric field.
        int gem = int.Parse(mInputJem.value);
        DataManager.ins.SetJemTest(gem);
    }

    public void BtnNextStage()
    {
        // An empty field is ignored, but other non-numeric text still reaches int.Parse and
        // throws.
        if (mInputStage.value.Length == 0)
            return;

        int stage = int.Parse(mInputStage.value);

        
        DataManager.ins.SetStage(stage);

        mInputStage.value = string.Empty;
    }

    public void BtnDungeonTicket()
    {
        TicketManager.ins.SetTicket(int.Parse(inputDungeonTicket.value));
    }


    public void BtnAddFreeNormalPack(UIInput _input)
    {
        DataFirstPurchase dataFirst = DataManager.ins.dataFirstPurchase;

        // The loop bound is parsed from the field again on each pass. Each iteration records a
        // paid product whose id is "GM_PACK" followed by the current time.
        for (int i=0; i< int.Parse(_input.value); i++)
        {
            dataFirst.AddPaidProduct("GM_PACK" + PRealDate.Time);
        }

    }























    public void BtnTestPlay()
    {
        UiSuperBlind.ins.BringIn(gameObject);

        // The blind is tied to this object, and TestPlay_Result removes it with the same object.
        NetManager2.Get().Request_TestPlay(inputTestPlay.value ,TestPlay_Result);
    }

    void TestPlay_Result(PResult _result)
    {
        UiSuperBlind.ins.DissMiss(gameObject);

        if (_result.isSuccess)
        {
            // On success saving is switched off, local data is cleared and the app quits; on
            // failure the server message is shown instead.
            SaveManager.ins.SetCanSave(false);
            SaveManager.ins.ClearLocalData();
            Application.Quit();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_result.GetMessage());
            UiAsk.ins.BringIn();
        }

    }





    public void BtnGmSave()
    {
        UiSuperBlind.ins.BringIn(gameObject);

        // Sends the overwrite target, the total play time and the current save data encoded as a
        // Base64 string.
        NetManager2.Get().Request_GmSaveGame(inputOverwirte.value, PTotalPlayTime.Ins.totalPlayTime, SaveManager.ins.data.ToBase64String(), GmSave_Result);

    }

    void GmSave_Result(PResult _r)
    {
        UiSuperBlind.ins.DissMiss(gameObject);

        if (_r.isSuccess)
        {
            UiAsk.ins.SetInfo_Yes("ok");
            UiAsk.ins.BringIn();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
            UiAsk.ins.BringIn();
        }
    }






    public void BtnChangeGold()
    {
        BigInt goldChange = new BigInt(mInputGold.value);

        DataManager.ins.SetGold(goldChange);

        mInputGold.value = string.Empty;
    }


    public void BtnChangeGradeStone()
    {
        // Gold and skill points build a BigInt straight from the text. The grade stone value
        // passes through int.Parse first, so it must fit in an int.
        DataManager.ins.SetGradeStone((BigInt)int.Parse(mInputGradeStone.value));

        mInputGradeStone.value = string.Empty;
    }

    public void BtnGetSkilPoint()
    {
        BigInt p = new BigInt(mInputSkillPoint.value);

        DataManager.ins.SetSkillPoint(p);

        mInputSkillPoint.value = string.Empty;
    }








    public void BtnPurchase_Histroy()
    {
    }
    public void BtnPurchase_1()
    {
    }
    public void BtnPurchase_2()
    {
    }
    public void BtnPurchase_3()
    {
    }
    public void BtnPurchase_4()
    {
    }
    public void BtnPurchase_5()
    {
    }

    public void BtnPurchase_Googld_1000()
    {
        // Buys the "test_1000" product. The result handler reports "ok" or the error through
        // UiAsk, and the deferred callback does nothing.
        PUnityInApp.ins.BuyProductID("test_1000", BtnPurchase_Googld_1000_Result, BtnPurchase_Googld_1000_Deffered);
    }

    void BtnPurchase_Googld_1000_Result(PResult _r, bool _isDeffered)
    {
        if(_r.isSuccess)
        {
            UiAsk.ins.SetInfo_Yes("ok");
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
        }

        UiAsk.ins.BringIn();
    }
    void BtnPurchase_Googld_1000_Deffered()
    {

    }



    void OnResult_Purchase_1(PResult _r)
    {
        UiAsk.ins.SetInfo_Yes(_r.GetMessage());
        UiAsk.ins.BringIn();

    }






    public void BtnGetHero()
    {
        int id = int.Parse(mInputGetHero.value);

        // An id missing from DicHero.dicData is ignored and the panel stays open; a valid id gives
        // one of that hero and closes the panel.
        if (!DicHero.dicData.ContainsKey(id))
            return;


        IxvedexHero.ins.GiveHero(id, 1);

        DissMiss();
    }




    public void BtnResetData()
    {
         // Saving is switched off before the reset, and the app quits once the reset reports back,
         // whether it succeeded or not.
         SaveManager.ins.SetCanSave(false);

        SaveManager.ins.Reset((PResult _r) =>
        {
            Application.Quit();
        });

    }



    public void BtnSetStoryRebirth()
    {
        int count = int.Parse(inputSetStoryRebirth.value);

        BossManager.DebugSetBossClear(count);
        RebirthScenarioManager.ins.DebugSetScenaroClear(count);

        // Integer division: an input of 25 sets 25 boss and scenario clears and a rebirth count of
        // 2.
        DataManager.ins.rebirthCount = count / 10;
    }


}
