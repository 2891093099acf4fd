using UnityEngine;

/// <summary>
/// Scene marker for the line the units stand on.
/// </summary>
public class CharacterLine : MonoBehaviour
{
    public static CharacterLine ins { get; private set; }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public Vector3 worldPosition { get { return transform.position; } }
}
