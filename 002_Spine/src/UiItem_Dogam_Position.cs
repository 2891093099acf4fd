/*
 * Collects the heroes in DicHero.allHerosForUser whose position matches one value; SetPosition
 * must run before MakeItems.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiItem_Dogam_Position : MonoBehaviour
{
    public GameObject mResDogam_Position_Line;

    int mPosition;

    List<InfoHero> mHoldingHeros = new List<InfoHero>();


    public void SetPosition(int _position)
    {
        mPosition = _position;
    }


    /// <summary>
    /// Appends to mHoldingHeros, keeping whatever it already holds.
    /// </summary>
    public void MakeItems()
    {
        foreach (var _hero in DicHero.allHerosForUser)
        {
            if (_hero.position == mPosition)
            {
                mHoldingHeros.Add(_hero);
            }
        }
    }
}



public class UiItem_Dogam_Position_Line : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
