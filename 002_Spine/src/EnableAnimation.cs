/*
 * Base type whose PlayAnimation is called by Leaf_Active when it switches an object from inactive
 * to active.
 */
using UnityEngine;

public abstract class EnableAnimation : MonoBehaviour
{
    public abstract void PlayAnimation();
}
