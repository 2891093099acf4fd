/*
 * Singleton holding anchor transforms for the single-battle ready spots, fight spots and dead-out
 * spots on the left and right, read by other code through ins.
 */
using UnityEngine;

public class WorldPosition : MonoBehaviour
{
	public Transform tnSingleBattleReadyLeft;

	public Transform tnSingleBattleReadyRight;

	public Transform tnSingleBattleLeft;

	public Transform tnSingleBattleRight;

	public Transform tnDeadOutLeft;

	public Transform tnDeadOutRight;

	public static WorldPosition ins { get; private set; }

	private void Awake()
	{
		ins = this;
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}
}
