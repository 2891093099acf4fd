/*
 * Message label that waits frame by frame until DicMsg reports loaded and MessageManager.ins
 * exists, then registers itself with the manager. It unregisters by code and transform when
 * destroyed. UpdateDisplay sets the text from msgCode, attaching a UILabel from this GameObject
 * when none is assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Leaf_Message_Once : MonoBehaviour, IUpdateDisplay2
{
    public int msgCode;
    public UILabel target;
    
    /// <summary>
    /// Runs as a coroutine, so registration happens on a later frame once both waits pass. If the
    /// object is destroyed first, the coroutine ends before Add.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitUntil(() =>
        {
            var dataOk = true;
            return DicMsg.isLoad == dataOk;
        });
        
        // 기다리자, 홈에서 메세지 매니저 생길 떄까지..
        yield return new WaitUntil(() =>
        {
            return MessageManager.ins != null;
        });
        
        MessageManager.ins.Add(msgCode, transform, this);
    }

    void OnDestroy()
    {
        try
        {
            // The null check covers the case where this object outlives the manager.
            if (MessageManager.ins != null)
            {
                MessageManager.ins.Delete(msgCode, transform);
            }            
        }
        catch (System.Exception e)
        {
            throw;
        }
    }

    public void UpdateDisplay()
    {
        if (target == null)
        {
            target = GetComponent<UILabel>();
        }

        target.text = DicMsg.ToMsg(msgCode);
    }
}
