// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine and WaitForSeconds (game time), plus the
// stand-in's scheduler. A coroutine runs to its first yield at once, then resumes after Update: null = next frame,
// WaitForSeconds = once that much game time has passed. Coroutines stop when their object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        private const float TimeEpsilon = 1e-4f;
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.gameObject.activeInHierarchy || owner.isDestroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Stop(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
                running.Remove(coroutine);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (ReferenceEquals(coroutine.owner, owner))
                {
                    Stop(coroutine);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine coroutine in running)
            {
                coroutine.done = true;
            }
            running.Clear();
        }

        internal static void ResumeAll()
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.done)
                {
                    continue;
                }
                if (Time.frameCount < coroutine.resumeFrame || Time.time + TimeEpsilon < coroutine.resumeTime)
                {
                    continue;
                }
                Step(coroutine);
            }
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        private static void Step(Coroutine coroutine)
        {
            bool moved;
            try
            {
                moved = coroutine.routine.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                Stop(coroutine);
                return;
            }
            if (coroutine.done)
            {
                return;
            }
            if (!moved)
            {
                Stop(coroutine);
                return;
            }
            coroutine.resumeFrame = Time.frameCount + 1;
            // Any yielded value other than WaitForSeconds, including a Coroutine or an
            // IEnumerator, only waits one frame in this stub; Unity waits for a yielded Coroutine
            // to finish and runs a yielded IEnumerator as a nested coroutine.
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }
}
