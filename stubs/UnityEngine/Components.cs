// Stand-in for the Unity engine's built-in components: physics (plain), rendering, animation and
// audio. Rendering draws nothing; audio prints one line per sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public int solverIterations = 6;

        /// <summary>VelocityChange adds to the velocity at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        [NonSerialized] public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        /// <summary>
        /// Values are only stored by name, so setting the main color property here leaves the color
        /// field unchanged. In Unity, both refer to the same property.
        /// </summary>
        public void SetColor(string propertyName, Color value)
        {
            properties[propertyName] = value;
        }

        public void SetFloat(string propertyName, float value)
        {
            properties[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material;
        [NonSerialized] internal bool visible;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;

        public bool isPlaying
        {
            // This is always false in this stub, because sounds are only logged. In Unity,
            // isPlaying is true while the source is playing.
            get { return false; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Log("sound: " + (clip == null ? "(no clip)" : clip.name) + " pitch " + pitch + " volume " + volume);
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    state = states[name] = new AnimationState();
                }
                return state;
            }
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        public void Stop(string name)
        {
            if (playing == name)
            {
                playing = null;
            }
        }

        /// <summary>
        /// The fade length is ignored, and the named state switches at once. It then counts as
        /// playing until Stop or the next CrossFade. Unity blends over fadeLength, and a clip that
        /// does not loop ends on its own.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            playing = animation;
        }
    }
}
