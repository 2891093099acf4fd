/*
 * Instantiates a visible item object under a parent. Only the two game-speed types map, through
 * AntItem2, to a prefab in the "item/" resources folder; any other type returns null without
 * loading.
 */
using UnityEngine;
using UnityEngine.Events;

public class IxvedexItem
{
    public static GameObject GetItem(ItemType _type, Transform _parent)
    {
        string resourceName = null;
        switch (_type)
        {
            case ItemType.GameSpeed:
            case ItemType.GameSpeed3:
                resourceName = AntItem2.ToResourceName(_type);
                break;
            default:
                return null;
        }
        

        GameObject item = Resources.Load<GameObject>("item/" + resourceName);
        GameObject obj = MonoBehaviour.Instantiate(item, _parent);
        obj.SetActive(true);

        return obj;
    }
}
