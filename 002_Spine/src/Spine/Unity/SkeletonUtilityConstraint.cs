/*
 * A base for constraint components on a SkeletonUtilityBone. Enabling registers it with the
 * SkeletonUtility found on this object or a parent, disabling unregisters it, and subclasses
 * supply DoUpdate.
 */
using UnityEngine;

namespace Spine.Unity {
	[ExecuteInEditMode, RequireComponent(typeof(SkeletonUtilityBone))]
	public abstract class SkeletonUtilityConstraint : MonoBehaviour {

		protected SkeletonUtilityBone utilBone;
		protected SkeletonUtility skeletonUtility;

		protected virtual void OnEnable () {
			utilBone = GetComponent<SkeletonUtilityBone>();
			skeletonUtility = transform.GetComponentInParent<SkeletonUtility>();
			skeletonUtility.RegisterConstraint(this);
		}

		protected virtual void OnDisable () {
			skeletonUtility.UnregisterConstraint(this);
		}

		public abstract void DoUpdate ();

	}
}
