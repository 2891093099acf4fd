/*
 * Singleton registry of display objects keyed by message code, then by Transform, that other code
 * asks to refresh. One registry holds IUpdateDisplay2 labels: UpdateDisplay refreshes only those
 * whose GameObject is active in the hierarchy, while ForceUpdateDisplay refreshes all of them. A
 * second registry holds Leaf_Message objects, refreshed by ForceUpdateDisplay_Leaf_Message. Both
 * dictionaries are created lazily by their properties and cleared in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageManager : MonoBehaviour {

    public static MessageManager ins { get; private set; }
    private void Awake()
    {
        ins = this;
    }

    #region UpdateLabel
    //라벨 자동 업데이트를 시키기 위한 기능. 
    Dictionary<int, Dictionary<Transform, IUpdateDisplay2>> _UpdateLabels;

    /// <summary>
    /// Reading the properties here creates empty dictionaries if none existed yet, then clears
    /// them.
    /// </summary>
    private void OnDestroy()
    {
        if (UpdateLabels != null)
        {
            UpdateLabels.Clear();
        }

        if (UpdateLabels_Leaf_Message != null)
        {
            UpdateLabels_Leaf_Message.Clear();
        }

        if (ins == this) ins = null;
    }

    Dictionary<int, Dictionary<Transform, IUpdateDisplay2>> UpdateLabels
    {
        get
        {
            if (_UpdateLabels == null)
            {
                _UpdateLabels = new Dictionary<int, Dictionary<Transform, IUpdateDisplay2>>();
            }

            return _UpdateLabels;
        }
    }

    /// <summary>
    /// A Transform may be registered under several codes. Registering the same Transform twice
    /// under one code makes Dictionary.Add throw. Every active label is refreshed afterwards, not
    /// only the new one.
    /// </summary>
    public void Add(int _msgCode, Transform _tr, IUpdateDisplay2 _label)
    {
        if (UpdateLabels.ContainsKey(_msgCode))
        {
            UpdateLabels[_msgCode].Add(_tr, _label);
        }
        else
        {
            UpdateLabels.Add(_msgCode, new Dictionary<Transform, IUpdateDisplay2>());
            UpdateLabels[_msgCode].Add(_tr, _label);
        }

        UpdateDisplay();
    }

    /// <summary>
    /// Unknown codes or Transforms are ignored. An emptied inner dictionary stays under its code.
    /// </summary>
    public void Delete(int _msgCode, Transform _tr)
    {
        if (UpdateLabels.ContainsKey(_msgCode))
        {
            if (UpdateLabels[_msgCode].ContainsKey(_tr))
            {
                UpdateLabels[_msgCode].Remove(_tr);
            }
        }
    }

    public void UpdateDisplay()
    {
        try
        {
            // If an UpdateDisplay callback adds or deletes a registration during this loop, the
            // enumerator throws InvalidOperationException.
            foreach (var _keyValue in UpdateLabels)
            {
                foreach (var _keyValue2 in _keyValue.Value)
                {
                    if (_keyValue2.Key.gameObject.activeInHierarchy == false)
                    {
                        continue;
                    }

                    _keyValue2.Value.UpdateDisplay();
                }
            }
        }
        catch (Exception)
        {

            throw;
        }
    }

    public void ForceUpdateDisplay()
    {
        try
        {
            foreach (var _keyValue in UpdateLabels)
            {
                foreach (var _keyValue2 in _keyValue.Value)
                {
                    _keyValue2.Value.UpdateDisplay();
                }
            }
        }
        catch (Exception)
        {

            throw;
        }
    }

    #endregion


    #region UpdateLabel_Leaf_Message
    //라벨 자동 업데이트를 시키기 위한 기능. 
    Dictionary<int, Dictionary<Transform, Leaf_Message>> _UpdateLabels_Leaf_Message;

    Dictionary<int, Dictionary<Transform, Leaf_Message>> UpdateLabels_Leaf_Message
    {
        get
        {
            if (_UpdateLabels_Leaf_Message == null)
            {
                _UpdateLabels_Leaf_Message = new Dictionary<int, Dictionary<Transform, Leaf_Message>>();
            }

            return _UpdateLabels_Leaf_Message;
        }
    }

    /// <summary>
    /// Same keying as the label registry, but unlike that overload it does not trigger a refresh.
    /// </summary>
    public void Add(int _msgCode, Transform _tr, Leaf_Message _label)
    {
        if (UpdateLabels_Leaf_Message.ContainsKey(_msgCode))
        {
            UpdateLabels_Leaf_Message[_msgCode].Add(_tr, _label);
        }
        else
        {
            UpdateLabels_Leaf_Message.Add(_msgCode, new Dictionary<Transform, Leaf_Message>());
            UpdateLabels_Leaf_Message[_msgCode].Add(_tr, _label);
        }
    }

    /// <summary>
    /// Calls UpdateMessage on every registered entry, whether its GameObject is active or not.
    /// </summary>
    public void ForceUpdateDisplay_Leaf_Message()
    {
        try
        {
            foreach (var _keyValue in UpdateLabels_Leaf_Message)
            {
                foreach (var _keyValue2 in _keyValue.Value)
                {
                    _keyValue2.Value.UpdateMessage();
                }
            }
        }
        catch (Exception)
        {

            throw;
        }
    }
    #endregion
}
