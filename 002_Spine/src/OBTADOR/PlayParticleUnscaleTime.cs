/*
 * Advances particle systems by hand with unscaled frame time, so effects keep running while
 * Time.timeScale is slowed or zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTADOR
{
    public class PlayParticleUnscaleTime : MonoBehaviour
    {
        public ParticleSystem[] mParticleSystem;

        void Awake()
        {
            LinkParticleSystem();
        }

        void Reset()
        {
            LinkParticleSystem();
        }

        void LinkParticleSystem()
        {
            // Only a null array is filled from the children; an array set in the inspector, even
            // an empty one, is kept as it is.
            if (mParticleSystem == null)
                mParticleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
        }

        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < mParticleSystem.Length; i++)
            {
                if (mParticleSystem[i] != null)
                    mParticleSystem[i].Simulate(Time.unscaledDeltaTime, false, false);
            }
        }
    }
}
