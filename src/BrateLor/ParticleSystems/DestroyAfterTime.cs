// Using javascript style component syntax:
// https://unity3d.com/learn/tutorials/modules/beginner/live-training-archive/javascript-to-c-sharp
// https://unity3d.com/learn/tutorials/projects/procedural-starfield/using-javascript?playlist=17141

namespace BrateLor.ParticleSystems
{
    [System.Serializable]
    public class DestroyAfterTime : UnityEngine.MonoBehaviour
    {
        public float time = 2.0f;

        void Start()
        {
            // Destroy with a delay removes the object time seconds after Start, and time is read
            // only at that moment.
            UnityEngine.Object.Destroy(gameObject, time); // not ideal for performance (look up object pooling).
        }
    }

}
