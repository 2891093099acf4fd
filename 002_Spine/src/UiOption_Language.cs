/*
 * Drives the language dropdown. The label shows the current language, BtnClick toggles the list,
 * and each list item calls SetLanguage, which reloads the messages for the chosen language and
 * closes the list. Any language other than EN is shown and loaded as Korean.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiOption_Language : MonoBehaviour
{
    public static UiOption_Language ins { get; private set; }
    public GameObject selectbox;
    public UILabel lbContent;
    public List<UiOption_Language_Item> languageItems;


    void Awake()
    {
        // Only the first instance claims the singleton.
        if(ins==null)
        {
            ins = this;
        }
        switch (GameBase.e_LANGUAGE_TYPE)
        {
            case E_LANGUAGE_TYPE.KR:
                
                lbContent.text = "한국어";
                break;
          
            case E_LANGUAGE_TYPE.EN:
                lbContent.text = "ENGLISH";
                break;

            default:
                lbContent.text = "한국어";
                break;

        }
        
        selectbox.SetActive(false);
    }

    void OnDestroy()
    {
        // The singleton is cleared whenever it is set, even if another instance holds it.
        if (ins != null)
        {
            ins = null;
        }
    }


   public void OnDisable()
    {
        // Disabling the component closes the list, so it starts closed when shown again.
        selectbox.SetActive(false);
    }


    public void BtnClick()
    {
        if(!selectbox.activeInHierarchy)
        {
            selectbox.SetActive(true);
        }
        else
        {
            selectbox.SetActive(false);
        }
    }

    public void UpdateDisplay()
    {
        
    }

    public void SetLanguage(E_LANGUAGE_TYPE _type)
    {
        switch (_type)
        {
            case E_LANGUAGE_TYPE.KR:
                lbContent.text = "한국어";
                // Init_Msg reloads the message table for the chosen language.
                GameBase.Init_Msg(E_LANGUAGE_TYPE.KR);
                break;

            case E_LANGUAGE_TYPE.EN:
                lbContent.text = "ENGLISH";
                GameBase.Init_Msg(E_LANGUAGE_TYPE.EN);
                break;

            default:
                lbContent.text = "한국어";
                GameBase.Init_Msg(E_LANGUAGE_TYPE.KR);
                break;

        }

        selectbox.SetActive(false);    

    }
}
