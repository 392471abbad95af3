// Using javascript style component syntax:
// https://unity3d.com/learn/tutorials/modules/beginner/live-training-archive/javascript-to-c-sharp
// https://unity3d.com/learn/tutorials/projects/procedural-starfield/using-javascript?playlist=17141

using UnityEngine;

namespace BrateLor.ParticleSystems
{
    // Something to make an individual particle system ignore time scale (pause, slo-mo, etc.).
    // Useful for something like an explosion in the background while the player is paused in a menu.

    [System.Serializable]
    [RequireComponent(typeof(ParticleSystem))]
    public class IgnoreTimeScale : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Cached in Start, so calling Update before Start has run would dereference null.
        /// </summary>
        ParticleSystem particleSystem;

        void Awake()
        {
        }

        void Start()
        {
            particleSystem = GetComponent<ParticleSystem>();
        }

        void Update()
        {
            // Steps the simulation by unscaled time, so it keeps moving while Time.timeScale is 0.
            particleSystem.Simulate(UnityEngine.Time.unscaledDeltaTime, true, false);
        }
    }

}
