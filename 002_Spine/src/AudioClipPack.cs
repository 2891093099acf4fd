/*
 * Component that only holds an array of AudioClip references set in the inspector.
 */
using UnityEngine;

public class AudioClipPack : MonoBehaviour {
    public AudioClip[] clipAll;
}
