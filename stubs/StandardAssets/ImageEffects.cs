// Stand-in for Standard Assets' UnityStandardAssets.ImageEffects (ImageEffectBase, ImageEffects): nothing is rendered here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ImageEffectBase : MonoBehaviour
	{
		// No shaders exist in this player, so an effect has no material.
		protected Material material => null;
	}

	public class ImageEffects
	{
		public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
		{
			// No rendering: the distortion would be drawn by the camera's blit, which the player does not have.
		}
	}
}
