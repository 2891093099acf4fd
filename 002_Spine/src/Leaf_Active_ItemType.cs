/*
 * Shows the gold or jewel variant of a widget for an item type and hides both for any other type.
 * Either object may be left unassigned.
 */
using UnityEngine;

public class Leaf_Active_ItemType : MonoBehaviour
{
    public GameObject forGold;
    public GameObject forJem;

    public void UpdateBy(eItemType _itemType)
    {
        if (forJem != null)
        {
            forJem.SetActive(_itemType == eItemType.JEM);
        }

        if (forGold != null)
        {
            forGold.SetActive(_itemType == eItemType.GOLD);
        }
    }
}
