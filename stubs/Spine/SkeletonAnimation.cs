// Stand-in for spine-unity's SkeletonAnimation: a blank skeleton on the placeholder data whose AnimationState advances each frame.
using System;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1;
		[NonSerialized] public bool valid;
		[NonSerialized] public Skeleton skeleton;
		[NonSerialized] public Spine.AnimationState state;

		public Spine.AnimationState AnimationState { get { Initialize(false); return state; } }
		public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			var data = SkeletonData.Placeholder;
			skeleton = new Skeleton(data);
			state = new Spine.AnimationState(data);
			valid = true;
		}

		public virtual void Awake() { Initialize(false); }

		public virtual void Update() { Update(Time.deltaTime); }

		/// <summary>Advances the skeleton by deltaTime × timeScale (also called by hand for unscaled play).</summary>
		public void Update(float deltaTime)
		{
			Initialize(false);
			state.Update(deltaTime * timeScale);
		}
	}

	public static class SkeletonExtensions
	{
		public static void SetColor(this Skeleton skeleton, Color color) { skeleton.R = color.r; skeleton.G = color.g; skeleton.B = color.b; skeleton.A = color.a; }
	}
}
