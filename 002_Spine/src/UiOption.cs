/*
 * Runs the options popup: sound and frame toggles, sleep mode, help, credits, language screens,
 * external pages, a guest-to-Google account link and coupon entry. Most buttons write a setting
 * and then call UpdateDisplay to redraw the bound widgets. The Google link is a chain of
 * callbacks: login, then a server request that pairs the guest id with the Google id held in
 * mHoldGoogleId, then a local id change and a save. Coupon entry checks the code's length, its
 * existence, its time window and prior use, in that order, before Co_Coupon_Gain grants the
 * rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UiOption : MonoBehaviour
{
    public static UiOption ins { get; private set; }

    public UIPanel uiPanel;
    public Transform mBody;


    [Header("Language")]
    public Transform items;

    string mHoldGoogleId = string.Empty;

    void Awake()
    {
        // The body is shown, but the whole object stays hidden until BringIn.
        ins = this;

        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // The singleton is cleared only if it still points at this instance, so a newer instance
        // is not wiped.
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
        // The redraw order is the PUi pass, the Google section, the localised messages, then the
        // option widgets.
        PUi.UpdateDisplay(transform, 0);

        UpdateDisplay_Google();

        Leaf_Message.UpdateAll(transform);

        AntOption.UpdateAll(transform);
    }

    public void BtnMusic()
    {
        // The mute flag is flipped, then the display is redrawn so the toggle reflects the new
        // state.
        PSoundManager.ins.muteBgm = !PSoundManager.ins.muteBgm;
        UpdateDisplay();
    }

    public void BtnSfx()
    {
        PSoundManager.ins.muteEffect = !PSoundManager.ins.muteEffect;
        UpdateDisplay();
    }

    public void BtnToggleTargetFrame()
    {
        GameSetting.ToggleTargetFrame();
        // Only the option widgets are refreshed here, not the full display.
        AntOption.UpdateAll(transform);
    }

    public void BtnSkillZoom()
    {

    }

    public void BtnHelp()
    {
        UiHelp.ins.BringIn();
    }

    public void BtnSleepMode()
    {
        // This sets sleep mode on; this button never turns it off.
        GameSetting.isSleepMode = true;
        UpdateDisplay();
    }

    public void BtnUserInfoUse()
    {
        // KR and any unlisted language open the same page; only EN opens a different one.
        switch (GameBase.e_LANGUAGE_TYPE)
        {
            case E_LANGUAGE_TYPE.KR:
                Application.OpenURL("http://community.example/board/3");
                break;
            case E_LANGUAGE_TYPE.EN:
                Application.OpenURL("http://community.example/board/1026");                
                break;

            default:
                Application.OpenURL("http://community.example/board/3");
                break;
        }
        
    }

    public void BtnTermsOfUse()
    {
        switch (GameBase.e_LANGUAGE_TYPE)
        {
            case E_LANGUAGE_TYPE.KR:
                Application.OpenURL("http://community.example/board/3");
                break;
            case E_LANGUAGE_TYPE.EN:
                Application.OpenURL("http://community.example/board/1026");
                break;

            default:
                Application.OpenURL("http://community.example/board/3");
                break;
        }

    }

    public void BtnCreator()
    {
        UiCreator.ins.BringIn();
    }

    public void BtnLanguageSelect()
    {
        UiLanguageSelect.ins.BringIn();
    }

    // --------------------------------------------------------------
    // Google
    // --------------------------------------------------------------
    void UpdateDisplay_Google()
    {

    }

    public void BtnChangeAccountToGoogle()
    {
        // 만약 로그인 되어 있지 않다면, 그리고 계정 바꾸기를 시도하려 한다면.
        if (!PGoogleGame.Ins.IsLogin)
        {
            // This acts only when the player is not logged in; when already logged in, the button
            // does nothing. The network icon stays up until one of the result handlers ends the
            // chain.
            UiNetworkIcon.ins.BringIn(DicMsg.ToMsg(20322));
            PGoogleGame.Ins.Login(BtnChangeAccountToGoogle_Result);
        }
    }

    private void BtnChangeAccountToGoogle_Result(PResult _result)
    {
        if (_result.isSuccess)
        {
            // The Google id is held here so the server request can pair it with the current guest
            // id.
            mHoldGoogleId = PGoogleGame.Ins.PlayerId;
            ChangeAccountToGoogle();
        }
        else
        {
            UiNetworkIcon.ins.DissMiss();
            UiAsk.ins.SetInfo_Yes(_result.GetMessage());
            UiAsk.ins.BringIn(null);
        }
    }

    private void ChangeAccountToGoogle()
    {
        // The current gameId, still the guest id at this point, is sent together with the held
        // Google id.
        NetManager2.Get().Send_GuestToGoogle(DataManager.gameId, mHoldGoogleId, ChangeAccountToGoogle_Result);
    }

    private void ChangeAccountToGoogle_Result(PResult _r)
    {
        UiNetworkIcon.ins.DissMiss();
        if (_r.isSuccess)
        {
            // On success the local id becomes the Google id, the login mode is set, and the data
            // is saved so the change persists.
            DataManager.gameId = PGoogleGame.Ins.PlayerId;
            LoginHelper.SetModeGoogle();
            SaveManager.ins.Save(null, false);
            UpdateDisplay();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
            UiAsk.ins.BringIn(null);
            // On failure the Google login is signed out again.
            PGoogleGame.Ins.SignOut();
        }
    }

    public void GoogleSave_Try()
    {
        UiAsk.ins.SetInfo_Yes("베타 버전에서는\n사용할 수 없습니다.");
        UiAsk.ins.BringIn(null);
    }

    public void OnChangeValue(UIInput _input)
    {
        // Input is upper-cased as the player types, so lookups see upper-case codes.
        _input.value = _input.value.ToUpper();
    }

    public void OnSubmitValue(UIInput _input)
    {
        string couponNumber = _input.value;
        // Length picks the first branch: 1 to 11 characters is rejected as unknown without a
        // lookup, 0 asks for input, and 12 or more goes to the dictionary. For example, "ABC" gets
        // the unknown-coupon message.
        if(0< couponNumber.Length && couponNumber.Length < 12)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20535));     // 없는 쿠폰이거나 사용할 수 없는 쿠폰입니다.
            UiAsk.ins.BringIn(
                (eAskResult) =>
                {
                });
        }
        else if(couponNumber.Length == 0)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20536));     // 쿠폰번호를 입력해주세요.
            UiAsk.ins.BringIn(
                (eAskResult) =>
                {
                });
        }
        else
        {
            bool exist = DicCoupon.Exist(_input.value);
            if (exist == true)
            {
                InfoCoupon ic = DicCoupon.GetInfo(_input.value);

                // A start time of "0" means the coupon has no usage period.
                if ( ic.startTime== "0")
                {
                    // SetCoupon returns false for a code already recorded, which leads to the
                    // already-used message.
                    bool isGain = DataManager.ins.SetCoupon(_input.value);
                    if (isGain)
                    {
                        Co_Coupon_Gain(ic);
                    }
                    else
                    {
                        UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20537));     // 이미 사용했던 쿠폰입니다.
                        UiAsk.ins.BringIn(
                            (eAskResult) =>
                            {
                            });
                    }
                }
                else
                {
                    DateTime dtStart, dtEnd;
                    // If parsing fails, TryParse sets the out value to its default,
                    // DateTime.MinValue.
                    DateTime.TryParse(ic.startTime, out dtStart);
                    DateTime.TryParse(ic.endTime, out dtEnd);
                    // The window includes both ends and is checked against PRealDate.Time.
                    if (dtStart <= PRealDate.Time && PRealDate.Time <= dtEnd)
                    {
                        bool isGain = DataManager.ins.SetCoupon(_input.value);
                        if (isGain)
                        {
                            Co_Coupon_Gain(ic);
                        }
                        else
                        {
                            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20537));     // 이미 사용했던 쿠폰입니다.
                            UiAsk.ins.BringIn(
                                (eAskResult) =>
                                {
                                });
                        }
                    }
                    else
                    {
                        UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20538));     // 쿠폰의 사용기간이 지났습니다.
                        UiAsk.ins.BringIn(
                            (eAskResult) =>
                            {
                            });
                    }
                }
                
            }
            else
            {
                UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20535));     // 없는 쿠폰이거나 사용할 수 없는 쿠폰입니다.
                UiAsk.ins.BringIn(
                    (eAskResult) =>
                    {
                    });
            }
        }
        // In every branch the field is deselected and cleared afterwards.
        _input.isSelected = false;
        _input.value = string.Empty;
    }

    private void Co_Coupon_Gain(InfoCoupon _info)
    {
        // Rewards are applied one by one and gathered, so a single UiItemsGet popup shows them
        // all.
        List<Data_Item> items = new List<Data_Item>();
        for (int i = 0; i < _info.infos.Count; i++)
        {
            var info = _info.infos[i];
            // Entries with a reward of 0 are skipped.
            if (info.reward == 0)
            {
                continue;
            }

            switch (info.reward)
            {
                case 1:     // 승급석
                    DataManager.ins.PlusGradeStone((BigInt)info.reward_result);
                    items.Add(Data_Item.Make(ItemType.GradeUpStone, 0, (BigInt)info.reward_result));
                    break;
                case 2:     // 스킬포인트
                    DataManager.ins.PlusSkillPoint((BigInt)info.reward_result);
                    items.Add(Data_Item.Make(ItemType.SkillPoint, 0, (BigInt)info.reward_result));
                    break;
                case 3:     // 보옥
                    // Jewels receive reward_result without the BigInt cast used for the other
                    // types.
                    DataManager.ins.PlusJewel(info.reward_result);
                    items.Add(Data_Item.Make(ItemType.Jem, 0, (BigInt)info.reward_result));
                    break;
                default:    // 영웅조각
                    // Any reward value other than 0 to 3 is passed on as the hero argument with
                    // reward_result as the amount, and the same value becomes the item id.
                    IxvedexHero.ins.GiveHero(info.reward, info.reward_result);
                    items.Add(Data_Item.Make(ItemType.HeroPiece, info.reward, (BigInt)info.reward_result));
                    break;
            }
        }
        // The popup opens even when every entry was skipped, with an empty list.
        UiItemsGet.ins.In_BringIn(items);
    }

    public void BtnLanguage_Click()
    {
       
    }
    
}
