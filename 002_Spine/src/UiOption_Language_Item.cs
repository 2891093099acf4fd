/*
 * Each list entry holds one language value and passes it to UiOption_Language.SetLanguage when
 * clicked.
 */
using UnityEngine;

public class UiOption_Language_Item : MonoBehaviour
{
    public E_LANGUAGE_TYPE E_Language_type;

	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void BtnClick()
    {
        UiOption_Language.ins.SetLanguage(E_Language_type);
    }

}
