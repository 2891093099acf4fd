/*
 * Singleton component: ins points to the most recently awakened instance, and Play has an empty
 * body.
 */
using UnityEngine;

public class BaseHitEffect : MonoBehaviour {
    public static BaseHitEffect ins { get; private set; }

    private void Awake() {
        ins = this;
    }
    private void OnDestroy() {
        // ins is cleared only if it still refers to this object, so a newer instance stays
        // registered.
        if (ins == this) {
            ins = null;
        }
    }

    public ParticlePlayer mParticlePlayer;

    public void Play(Vector3 _pos) {
    }
}
