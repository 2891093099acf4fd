/*
 * Holds the size the background generator steps by, twice per placed piece.
 */
using UnityEngine;

public class BackgroundObejctSize : MonoBehaviour {
    public float size = 1f;
}
