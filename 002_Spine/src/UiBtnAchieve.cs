/*
 * On Awake, registers the achievement button as the static instance and hides its "Lock" child.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiBtnAchieve : MonoBehaviour {

    public GameObject isLock;

    #region Brain

    public static UiBtnAchieve ins { get; private set; }
    void Awake() {
        ins = this;

        // Overrides the inspector value with the child named "Lock". Find returns null if it is
        // missing, so .gameObject would then throw.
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
