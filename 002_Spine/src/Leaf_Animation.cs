/*
 * Base for animation components that are started by Play, halted by Stop and tagged by groupName.
 */
using UnityEngine;

public abstract class Leaf_Animation : MonoBehaviour {
	public string groupName = string.Empty;
	public abstract void Play();
	public abstract void Stop();
}
