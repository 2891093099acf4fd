/*
 * Empty MonoBehaviour with no members; it exists only as a component type that can be attached.
 */
using UnityEngine;

public class IRemain : MonoBehaviour
{
}
