// The host part of the engine stand-in, used by the example and the tests alone: it does what the
// Unity player does around the game's scripts (runs the frames, feeds the keys, sizes the screen,
// registers the assets, builds prefabs and clears the scene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        //! the screen is one plain colour
        public static Color ScreenColour;

        static Host()
        {
            Reset();
        }

        //! destroys everything and starts again: time 0, no keys, no assets, 1920x1080, playing
        public static void Reset()
        {
            foreach (GameObject G in Scene.Objects.ToArray())
            {
                if (G.transform.parent == null)
                {
                    Scene.DestroyObject(G);
                }
            }
            Scene.Objects.Clear();
            Scene.Components.Clear();
            Scene.Coroutines.Clear();
            Scene.PendingDestroy.Clear();
            Resources.Assets.Clear();
            Input.NextDown.Clear();
            Input.NextUp.Clear();
            Input.Down.Clear();
            Input.Up.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Screen.width = 1920;
            Screen.height = 1080;
            Application.isPlaying = true;
            ScreenColour = new Color(0.19f, 0.3f, 0.47f, 1f);
        }

        //! one frame: Start, Update, coroutines, animation and audio, LateUpdate, rendering, destroys
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Swap(Input.NextDown, Input.Down);
            Swap(Input.NextUp, Input.Up);

            Component[] Live = Scene.Components.ToArray();
            foreach (Component C in Live)
            {
                if (C.bOnEnabled && !C.bStarted)
                {
                    C.bStarted = true;
                    Scene.Send(C, "Start");
                }
            }
            Call(Live, "Update");
            foreach (Coroutine R in Scene.Coroutines.ToArray())
            {
                if (!R.Owner || !R.Owner.gameObject.activeInHierarchy)
                {
                    R.bDone = true;
                }
                else if (Time.time >= R.ResumeTime - 1e-5f)
                {
                    R.Advance();
                }
            }
            Scene.Coroutines.RemoveAll(R => R.bDone);
            foreach (Component C in Live)
            {
                if (C.bOnEnabled)
                {
                    C.EngineUpdate(dt);
                }
            }
            Call(Live, "LateUpdate");
            foreach (Component C in Scene.Components.ToArray())
            {
                if (C is Camera && C.bOnEnabled)
                {
                    Call(C.gameObject.Components.ToArray(), "OnPostRender");
                }
            }
            foreach (Object O in Scene.PendingDestroy.ToArray())
            {
                Object.DestroyImmediate(O);
            }
            Scene.PendingDestroy.Clear();
        }

        static void Call(Component[] components, string message)
        {
            foreach (Component C in components)
            {
                if (C.bOnEnabled && C.bStarted)
                {
                    Scene.Send(C, message);
                }
            }
        }

        static void Swap(HashSet<KeyCode> next, HashSet<KeyCode> now)
        {
            now.Clear();
            now.UnionWith(next);
            next.Clear();
        }

        //! frames of dt until the seconds have passed
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int Frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < Frames; i++)
            {
                Step(dt);
            }
        }

        //! down on the next frame
        public static void PressKey(KeyCode key)
        {
            Input.NextDown.Add(key);
        }

        //! up on the next frame
        public static void ReleaseKey(KeyCode key)
        {
            Input.NextUp.Add(key);
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        //! outside play mode only [ExecuteInEditMode] scripts get messages
        public static void SetPlaying(bool playing)
        {
            Application.isPlaying = playing;
            foreach (GameObject G in Scene.Objects.ToArray())
            {
                if (G.transform.parent == null)
                {
                    Scene.Refresh(G.transform);
                }
            }
        }

        //! a hierarchy kept out of the scene: parent its children before adding their components
        public static GameObject CreatePrefab(string name)
        {
            GameObject G = new GameObject(name);
            G.bPrefab = true;
            return G;
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.Assets[path] = asset;
        }
    }
}
