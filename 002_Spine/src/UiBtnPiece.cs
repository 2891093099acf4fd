/*
 * Registers the piece button as the static instance and shows or hides its notice mark; the mark
 * starts hidden.
 */
using UnityEngine;

public class UiBtnPiece : MonoBehaviour {

    [Header("노티스")]
    public GameObject mGoNotice;

    #region Brain

    public static UiBtnPiece ins { get; private set; }
    void Awake() {
        ins = this;
        // Hides the mark from the start, so only a ShowNewMark call makes it appear.
        HideNewMark();
    }

    void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    #endregion

    public void ShowNewMark() {        
        mGoNotice.SetActive(true);
    }
    
    public void HideNewMark() {        
        mGoNotice.SetActive(false);
    }
}
