/*
 * Outcome holder that marks success or a failure code with optional extra data and turns the code
 * into a display message. Toss hands the result to an optional callback.
 */
using System;
using UnityEngine;

public class PResult
{
    public bool isSuccess { get; private set; }

    public PResultCode resultCode { get; private set; }

    public object extraData { get; private set; }

    public long extraInt { get; private set; }

    public void SetSuccess(object _extraData = null, long _extraInt = 0)
    {
        isSuccess = true;
        resultCode = PResultCode.SUCCESS;
        extraData = _extraData;
        extraInt = _extraInt;
    }

    public void SetFail(PResultCode _resultCode, object _extraData = null, long _extraInt = 0)
    {
        isSuccess = false;
        resultCode = _resultCode;
        extraData = _extraData;
        extraInt = _extraInt;
    }

    public string GetMessage()
    {
        // SUCCESS goes through DicMsg.ToMsg and NULL prints the enum name. The listed file,
        // network, store and game errors print ERROR followed by extraData, and any other code
        // goes to IxvedexErrMessage.
        switch (resultCode)
        {
            case PResultCode.SUCCESS:
                return DicMsg.ToMsg(Msg.SUCCESS);
            case PResultCode.NULL:
                return PResultCode.NULL.ToString();
            case PResultCode.FILE_ERROR:
            case PResultCode.NETWORK_ERROR:
            case PResultCode.SERVER_ERROR:
            case PResultCode.GOOGLE_PLAY_SERVICE_ERROR:
            case PResultCode.ONE_STORE_ERROR:
            case PResultCode.UNITY_IAP_ERROR:
            case PResultCode.GAME_ERROR:
                return "ERROR " + extraData;
            default:
                return IxvedexErrMessage.ToMessage(resultCode);
        }
    }

    public static void Toss(Action<PResult> _on, PResult _result)
    {
        // A null callback is skipped, so callers can pass an optional handler.
        if (_on != null)
        {
            _on(_result);
        }
    }
}
