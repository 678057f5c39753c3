// Stand-in for Unity's built-in components (UnityEngine): camera, audio, particles, renderer,
// navigation agent and the legacy Animation. Art is a blank placeholder: a clip has a name and a length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class AudioListener : Behaviour
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class NavMeshAgent : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    //! plays until its clip's length has passed
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        bool bPlaying;
        float PlayTime;

        public bool isPlaying { get { return bPlaying; } }

        public void Play()
        {
            bPlaying = clip != null;
            PlayTime = 0f;
        }

        public void Stop()
        {
            bPlaying = false;
        }

        internal override void EngineUpdate(float dt)
        {
            if (bPlaying)
            {
                PlayTime += dt;
                if (PlayTime >= clip.length)
                {
                    bPlaying = false;
                    PlayTime = 0f;
                }
            }
        }
    }

    public class ParticleSystem : Component
    {
        bool bPlaying;

        public bool isPlaying { get { return bPlaying; } }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            SetPlaying(transform, true, withChildren);
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            SetPlaying(transform, false, withChildren);
        }

        static void SetPlaying(Transform T, bool state, bool withChildren)
        {
            ParticleSystem P = T.GetComponent<ParticleSystem>();
            if (P != null)
            {
                P.bPlaying = state;
            }
            if (withChildren)
            {
                foreach (Transform Child in T.Children)
                {
                    SetPlaying(Child, state, true);
                }
            }
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Loop = 2,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length;

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
        internal bool bQueued;

        public float length { get { return clip != null ? clip.length : 0f; } }

        //! moves time by speed, clamped at the ends or looping as the wrap mode says
        internal void Advance(float dt)
        {
            time += speed * dt;
            float L = length;
            if (wrapMode == WrapMode.Loop && L > 0f)
            {
                time %= L;
                if (time < 0f)
                {
                    time += L;
                }
            }
            else if ((speed > 0f && time >= L) || (speed < 0f && time <= 0f))
            {
                time = Mathf.Clamp(time, 0f, L);
                // Default stops at the end; ClampForever keeps playing the last frame.
                enabled = wrapMode == WrapMode.ClampForever;
            }
        }
    }

    //! the legacy animation component: clips held by name, states that play by their time and speed
    public class Animation : Behaviour
    {
        readonly List<AnimationState> States = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState S in States)
                {
                    if (S.name == name)
                    {
                        return S;
                    }
                }
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                Debug.LogError("AddClip: the clip is null");
                return;
            }
            AnimationState S = this[newName];
            if (S == null)
            {
                S = new AnimationState();
                S.name = newName;
                States.Add(S);
            }
            S.clip = clip;
        }

        //! removes the clip and every state that plays it
        public void RemoveClip(AnimationClip clip)
        {
            States.RemoveAll(S => S.clip == clip);
        }

        public bool IsPlaying(string name)
        {
            AnimationState S = this[name];
            return S != null && S.enabled;
        }

        //! the named state plays from where it is (from the start if stopped); the others stop
        public bool CrossFade(string name, float fadeLength = 0.3f)
        {
            // fadeLength is ignored in this stub: every other state stops at once and the named
            // one plays at full weight, unlike Unity, which fades the others out and the named one
            // in over fadeLength seconds.
            AnimationState Target = this[name];
            if (Target == null)
            {
                return false;
            }
            foreach (AnimationState S in States)
            {
                if (S != Target)
                {
                    S.enabled = false;
                }
            }
            if (!Target.enabled)
            {
                Target.time = 0f;
                Target.enabled = true;
            }
            return true;
        }

        //! a copy of the state that plays once the others have finished
        public AnimationState CrossFadeQueued(string name)
        {
            AnimationState Source = this[name];
            if (Source == null)
            {
                return null;
            }
            // The queued copy starts with no fade in this stub, unlike Unity, which fades it in as
            // the others end.
            AnimationState Q = new AnimationState();
            Q.name = name + " - Queued Clone";
            Q.clip = Source.clip;
            Q.wrapMode = Source.wrapMode;
            Q.bQueued = true;
            States.Add(Q);
            StartQueued();
            return Q;
        }

        void StartQueued()
        {
            foreach (AnimationState S in States)
            {
                if (S.enabled)
                {
                    return;
                }
            }
            foreach (AnimationState S in States)
            {
                if (S.bQueued)
                {
                    S.bQueued = false;
                    S.enabled = true;
                    return;
                }
            }
        }

        internal override void EngineUpdate(float dt)
        {
            foreach (AnimationState S in States.ToArray())
            {
                if (S.enabled)
                {
                    S.Advance(dt);
                    if (!S.enabled && S.name.EndsWith(" - Queued Clone"))
                    {
                        States.Remove(S);
                    }
                }
            }
            StartQueued();
        }
    }
}
