// Plain stand-in for the Unity engine's physics, sound, lights and animation (no physics engine,
// speaker or renderer here): the components hold the values that the scripts read and write, and
// what physics would compute is set by the host.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float angularDrag { get; set; } = 0.05f;

        /// <summary>The torque asked for so far, in the body's own axes.</summary>
        public Vector3 relativeTorque { get; private set; }

        public void AddRelativeTorque(Vector3 torque)
        {
            relativeTorque += torque;
        }
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public bool isGrounded { get; set; }

        public float rpm { get; set; }

        public float motorTorque { get; set; }

        public float brakeTorque { get; set; }

        public float steerAngle { get; set; }
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1;

        public bool isPlaying { get; private set; }

        private bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        /// <summary>A sound that plays is held, to go on at UnPause.</summary>
        public void Pause()
        {
            paused |= isPlaying;
            isPlaying = false;
        }

        /// <summary>Only a held sound goes on; one that was not playing stays silent.</summary>
        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }
    }

    public class Light : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip that plays.</summary>
        public string playing { get; private set; }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }
}
