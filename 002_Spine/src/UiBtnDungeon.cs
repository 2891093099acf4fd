/*
 * On Awake, registers the dungeon button as the static instance and hides its "Lock" child.
 */
using UnityEngine;

public class UiBtnDungeon : MonoBehaviour {

    public GameObject isLock;

    #region Brain

    public static UiBtnDungeon ins { get; private set; }
    void Awake() {
        ins = this;

        // The child must be named "Lock"; otherwise accessing .gameObject throws.
        isLock = transform.Find("Lock").gameObject;
        isLock.SetActive(false);
    }

    void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    #endregion

}
