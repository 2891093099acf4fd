using System;
using UnityEngine;

[Serializable]
public class FxGateA_Add : MonoBehaviour
{
    /// <summary>
    /// Runs after every Update each frame, so the emitter's particles are reshaped late; the edited
    /// array only takes effect once it is assigned back at the end.
    /// </summary>
    public virtual void LateUpdate()
    {
        var particleArray = GetComponent<ParticleEmitter>().particles;

        for (var index = 0; index < particleArray.Length; index++)
        {
            // These sine offsets depend only on time, so every particle shares them this frame;
            // deltaTime scaling ties the drift to elapsed time.
            var offsetX = Mathf.Sin(Time.time * 1.5f) * Time.deltaTime;
            var offsetZ = Mathf.Sin(Time.time * 2f) * Time.deltaTime;
            var offsetY = Mathf.Sin(Time.time * 2.5f) * Time.deltaTime;
            // Each cosine term varies with the particle's own position, adding at most 1/150 on x
            // and 1/100 on y and z.
            particleArray[index].position = particleArray[index].position + new Vector3(offsetX + Mathf.Cos(particleArray[index].position.x * 5) / 150f, offsetZ + Mathf.Cos(particleArray[index].position.z * 5) / 100f, offsetY + Mathf.Cos(particleArray[index].position.y * 5) / 100f);
            particleArray[index].color = Color.red;
        }
        GetComponent<ParticleEmitter>().particles = particleArray;
    }

    public virtual void Main()
    {
    }
}
