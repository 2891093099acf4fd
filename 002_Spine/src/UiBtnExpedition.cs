/*
 * Registers the expedition button as the static instance, hides its "Lock" child, and switches its
 * icon depending on whether any expedition end times are stored.
 */
using UnityEngine;

public class UiBtnExpedition : MonoBehaviour {

    public GameObject isLock;
    public UISprite sprite;

    #region Brain

    public static UiBtnExpedition ins { get; private set; }
    void Awake() {
        ins = this;

        isLock = transform.Find("Lock").gameObject;
        isLock.SetActive(false);
    }

    void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    #endregion
    public void isExpeding_Check()
    {
        // Any stored end time selects the end icon, and an empty dictionary selects the normal
        // one. MakePixelPerfect resizes the widget to the new sprite.
        if(DataManager.ins.dic_expedition_endTime.Count > 0)
        {
            sprite.spriteName = "expedition_end_icon";
            sprite.MakePixelPerfect();
        }
        else
        {
            sprite.spriteName = "expedition_icon";
            sprite.MakePixelPerfect();
        }
    }
}
