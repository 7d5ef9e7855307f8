// Stand-in for the Unity engine, not Unity: the built-in components the game scripts touch, each
// holding its state and doing the plain thing. The only ground is the plane y = 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        /// <summary>Moves by motion; a move that would go below the ground stops on it and is grounded.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded)
                p.y = 0;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float pitch = 1;

        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour { }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public int layer;
        public float speed = 1;
        internal bool playing;
    }

    /// <summary>Plays named states; a state the scene has no clip for is a blank placeholder.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] =>
            states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        public void Play(string animation) => Begin(animation, true);
        public void CrossFade(string animation) => Begin(animation, true);
        public void Blend(string animation) => Begin(animation, false);
        public void Stop(string name) => this[name].playing = false;
        public bool IsPlaying(string name) => this[name].playing;

        /// <summary>Play and CrossFade end the other states of the same layer; Blend adds to them.</summary>
        private void Begin(string name, bool alone)
        {
            AnimationState state = this[name];
            if (alone)
                foreach (AnimationState other in states.Values)
                    if (other.layer == state.layer)
                        other.playing = false;
            state.playing = true;
        }
    }
}
