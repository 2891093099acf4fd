/*
 * A label panel that is hidden by default and toggled by BringIn and DissMiss. Callers push a time
 * value to UpdateDisplay, which PUtil.FloatToHourMinSec formats as hours, minutes and seconds.
 */
using UnityEngine;

public class UiPvpTicketRefill : MonoBehaviour{
    private void Awake() {
        ins = this;
        gameObject.SetActive( false );
    }

    private void OnDestroy() {
        if ( ins == this ) { ins = null; }
    }

    public static UiPvpTicketRefill ins { get; private set; }
    
    public UILabel lbText;

    public void BringIn() {
        gameObject.SetActive( true );
    }

    public void UpdateDisplay(double _time ) {
        lbText.text = PUtil.FloatToHourMinSec( _time );
    }

    public void DissMiss() {
        gameObject.SetActive( false );
    }
}
