using UnityEngine;
using System;

// Modifier to return seeded perlin noise.

namespace BrateLor.ParticleSystems
{
    [System.Serializable]
    public class PerlinNoise
    {
        Vector2 offset;

        // A kind of good alternative to UnityEngine.Random.Range, quite natural looking tends to be more ordered.
        public float amplitude = 1;

        public float frequency = 1;

        public PerlinNoise()
        {

        }

        /// <summary>
        /// Random offsets give each instance its own region of the noise field. Until init runs,
        /// all instances share offset (0, 0) and return identical values.
        /// </summary>
        public void init()
        {
            // Strategy to differentiate perlin noise seed: https://forum.unity3d.com/threads/getting-the-same-perlin-noise-values-each-run.424277/#post-2750481
            offset.x = UnityEngine.Random.Range(0f, 99999f); // if arguments are the same, then UnityEngine.Random.Range returns a constant value.
            offset.y = UnityEngine.Random.Range(0f, 99999f);
        }

        // Synonymous getValue(Time.time) without arguments.
        public float value
        {
            get { return getValue(Time.time); }
        }

        public float getValue(float time)
        {
            float t = time * frequency;
            // Mathf.PerlinNoise returns roughly 0 to 1. Subtracting 0.5 centres it on 0, so the
            // result spans about ±amplitude / 2.
            return (Mathf.PerlinNoise(t + offset.x, t + offset.y) - 0.5f) * amplitude;
        }
    }
}
