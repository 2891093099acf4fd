/*
 * Sets a label from the message table by msgCode. On Start it registers its code, transform and
 * itself with MessageManager.ins, which must exist by then. UpdateAll refreshes every instance
 * under a transform, inactive ones included.
 */
using UnityEngine;

public class Leaf_Message : MonoBehaviour
{
    public int msgCode;
    public UILabel target;
    
    void Start()
    {
        MessageManager.ins.Add(msgCode, transform, this);
    }
    
    public static void UpdateAll(Transform _tn)
    {
        Leaf_Message[] us = _tn.GetComponentsInChildren<Leaf_Message>(true);
        foreach (var item in us)
        {
            item.UpdateMessage();
        }
    }     
    
    public void UpdateMessage()
    {
        // Falls back to a UILabel on this GameObject when no target was assigned.
        if (target == null)
        {
            target = GetComponent<UILabel>();
        }

        target.text = DicMsg.ToMsg(msgCode);
    }
}
