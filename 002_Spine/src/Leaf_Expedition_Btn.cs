/*
 * Tags a button with the ExpeditionType it stands for.
 */
using UnityEngine;
using Ixvedex;

public class Leaf_Expedition_Btn : MonoBehaviour
{
	public ExpeditionType type;
}
