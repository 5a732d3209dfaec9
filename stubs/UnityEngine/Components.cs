// Stand-in for the Unity engine (not Unity's code): data-only physics, audio, animation and art.
// Nothing is simulated, played or drawn.

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    /// <summary>
    /// Forces change the velocities at once, by their mode and the mass, over one physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += Change(force, mode);
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.TransformDirection(force), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(torque, mode);
        }

        private Vector3 Change(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return force * Time.fixedDeltaTime / mass;
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                case ForceMode.Impulse: return force / mass;
                default: return force;
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class SpringJoint : Joint
    {
        public float spring = 10;
        public float damper = 0.2f;
    }

    public class CharacterJoint : Joint
    {
    }

    /// <summary>
    /// A silent clip with a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float) lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float time;
        public float spatialBlend = 1;
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Animation : Behaviour
    {
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public bool Play()
        {
            return playing = true;
        }
    }

    /// <summary>
    /// A blank image of a size.
    /// </summary>
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// A blank placeholder: its texture and its nine-slice border (left, bottom, right, top).
    /// </summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D texture, Vector4 border)
        {
            return new Sprite { name = texture.name, texture = texture, border = border };
        }
    }

    public class Font : Object
    {
    }
}
