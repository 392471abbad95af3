// Stands in for the Unity engine: the built-in components and assets that the scripts use. Sound,
// animation, physics and rendering are not rebuilt: each keeps what is set on it, and
// AudioSource.PlayOneShot prints the clip's name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first active Camera whatever its tag, unlike Unity, which looks for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Starts false in this stub, unlike Unity, where a new Rigidbody uses gravity.
        /// </summary>
        public bool useGravity;
    }

    public class Collider : Component
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int numPositions
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Seconds that the system has been simulated.
        /// </summary>
        public float time { get; private set; }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = (restart ? 0f : time) + t;
        }
    }

    public class SerializeField : System.Attribute
    {
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type type)
        {
        }
    }
}
