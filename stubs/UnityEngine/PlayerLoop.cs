// Part of the Unity engine stand-in: the player loop that the host program runs in real time and
// the tests step, and the boot-scene builder (scene objects are assembled first, then woken).
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace UnityStandIn
{
    public static class PlayerLoop
    {
        /// <summary>The Unity project folder (the one holding Assets/).</summary>
        public static string ProjectPath
        {
            get { return Application.ProjectPath; }
            set { Application.ProjectPath = value; }
        }

        /// <summary>True once Application.Quit went through.</summary>
        public static bool QuitRequested => Application.QuitRequested;

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt = 1f / 60f) => Engine.Step(dt);

        public static void Frames(int count, float dt = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Engine.Step(dt);
        }

        /// <summary>Runs frames at real speed until the condition holds or the time is up;
        /// beforeFrame runs at the start of each frame.</summary>
        public static bool RunUntil(Func<bool> done, float timeoutSeconds, Action beforeFrame = null)
        {
            var clock = Stopwatch.StartNew();
            double last = 0;
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds > timeoutSeconds || Application.QuitRequested) return done();
                Thread.Sleep(15);
                double now = clock.Elapsed.TotalSeconds;
                beforeFrame?.Invoke();
                Engine.Step((float)(now - last));
                last = now;
            }
            return true;
        }

        /// <summary>Runs real-time frames for the given seconds.</summary>
        public static void RunFor(float seconds, Action beforeFrame = null)
        {
            var clock = Stopwatch.StartNew();
            RunUntil(() => clock.Elapsed.TotalSeconds >= seconds, seconds + 1f, beforeFrame);
        }

        /// <summary>Builds scene objects the way a loaded scene has them: everything made in build
        /// is assembled first, blank serialized fields are filled, then Awake and OnEnable run.</summary>
        public static void BuildScene(Action build)
        {
            var before = Engine.SceneObjects();
            Engine.Suspend();
            try
            {
                build();
                foreach (var go in Engine.SceneObjects())
                {
                    if (!before.Contains(go) && go.transform.parent == null) Placeholders.FillBlanks(go);
                }
            }
            finally
            {
                Engine.ResumeAll();
            }
        }

        /// <summary>Ends the player as Unity does when it stops (OnApplicationQuit, quitting),
        /// destroys the scene and forgets scheduled work and quit handlers.</summary>
        public static void Reset()
        {
            Application.End();
            Engine.Reset();
            Application.ResetEvents();
        }
    }
}
