// Stand-in for spine-unity's SkeletonUtility and SkeletonUtilityBone: the registry that SkeletonUtilityConstraint joins.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonUtility : MonoBehaviour
	{
		// The constraint class lives in the game's assembly, so constraints are held as MonoBehaviours.
		readonly List<MonoBehaviour> constraints = new List<MonoBehaviour>();
		public void RegisterConstraint(MonoBehaviour constraint) { if (!constraints.Contains(constraint)) constraints.Add(constraint); }
		public void UnregisterConstraint(MonoBehaviour constraint) { constraints.Remove(constraint); }
	}

	public class SkeletonUtilityBone : MonoBehaviour
	{
	}
}
