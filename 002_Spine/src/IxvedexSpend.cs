/// <summary>
/// Spends jewels through DataManager when the type is Jem and the balance covers the value, and
/// reports success. A short balance fails with JEM_LACK, and any other item type fails with
/// UNKNOWN; each failure carries a message.
/// </summary>
public class IxvedexSpend
{
    public static PResult SpendMoney(ItemType _type, int _value)
    {
        PResult presult = new PResult();
        
        // 구매 타입에 따라 처리가 달라진다.
        if (_type == ItemType.Jem)
        {
            // 젬이 있으면 쓰고,
            if (DataManager.ins.jewel < _value)
            {
                presult.SetFail(PResultCode.JEM_LACK, DicMsg.ToMsg(20171));
            }
            else
            {
                DataManager.ins.MinusJewel((SInt) _value);
                presult.SetSuccess();
            }
        }
        else
        {
            presult.SetFail(PResultCode.UNKNOWN, DicMsg.ToMsg(20142));
        }

        return presult;
    }
}
