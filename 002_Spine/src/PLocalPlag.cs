/*
 * Singleton flag table where each int flag is on while at least one owner GameObject holds it. Add
 * and Rev register and release owners, and IsOn checks the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class PLocalPlag : MonoBehaviour
{
    Dictionary<int, List<GameObject>> mPlagBox = new Dictionary<int, List<GameObject>>();

    public static PLocalPlag ins
    {
        get;
        private set;
    }

    public static PLocalPlag Create()
    {
        if (ins == null)
        {
            GameObject _go = new GameObject("PLocalPlag");
            ins = _go.AddComponent<PLocalPlag>();
        }

        return ins;
    }



    /// <summary>
    /// Static and read through ins, so Create must have run first.
    /// </summary>
    public static bool IsOn(int _plag)
    {
        if (ins.mPlagBox.ContainsKey(_plag) == false)
            return false;

        return ins.mPlagBox[_plag].Count > 0;
    }

    public void Add(int _plag, GameObject _onwer)
    {
        if (mPlagBox.ContainsKey(_plag) == false)
        {
            mPlagBox.Add(_plag, new List<GameObject>());
        }
        // Duplicates are kept, so an owner added twice needs two Rev calls before the flag turns
        // off.
        mPlagBox[_plag].Add(_onwer);
    }

    public void Rev(int _plag, GameObject _onwer)
    {
        if (mPlagBox.ContainsKey(_plag) == false)
        {
            return;
        }
        mPlagBox[_plag].Remove(_onwer);
    }
}
