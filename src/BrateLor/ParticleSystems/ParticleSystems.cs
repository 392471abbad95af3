// Steps the particle system on the same object by hand, for IgnoreTimeScale.

namespace BrateLor.ParticleSystems
{
    [System.Serializable]
    public class ParticleSystems : UnityEngine.MonoBehaviour
    {
        public void simulate(float t)
        {
            GetComponent<UnityEngine.ParticleSystem>().Simulate(t, true, false);
        }
    }

}
