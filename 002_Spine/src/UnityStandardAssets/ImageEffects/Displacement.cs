/*
 * Holds two camera image effects, Twirl and Vortex, that run in edit mode too. On each
 * OnRenderImage they pass their angle, center and radius to ImageEffects.RenderDistortion with the
 * material from ImageEffectBase. Their only differences are the default radius and the fact that
 * Twirl limits angle to 0–360 in the inspector.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu ("Image Effects/Displacement/Twirl")]
    public class Twirl : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.3f, 0.3f);
        [Range(0.0f, 360.0f)] public float angle = 50f;
        public Vector2 center = new Vector2(0.5f, 0.5f);
        
        // Called by camera to apply image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
	        ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
        }
    }
    
    [ExecuteInEditMode]
    [AddComponentMenu ("Image Effects/Displacement/Vortex")]
    public class Vortex : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.4f, 0.4f);
        /// <summary>
        /// Vortex has no Range attribute, so the inspector accepts any angle value.
        /// </summary>
        public float angle = 50;
        public Vector2 center = new Vector2(0.5f, 0.5f);
        
        // Called by camera to apply image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
	        ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
        }
    }
}
