// Stand-in for UnityEngine's coroutine types: Coroutine, YieldInstruction, the WaitFor* waits,
// CustomYieldInstruction, WaitUntil and AsyncOperation. The runtime resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double waitUntil;
        internal bool done;
    }

    // Waits in scaled game time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Runs as a nested routine: the coroutine waits a frame while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    // Waits in unscaled game time.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double waitUntil = -1;

        private readonly float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0)
                {
                    // Unity measures this wait in real time since startup; this stub uses the
                    // runtime's unscaled game clock instead, and fixes the deadline on the first
                    // poll.
                    waitUntil = Runtime.unscaledTime + waitTime;
                }
                if (Runtime.unscaledTime >= waitUntil - 1e-6)
                {
                    waitUntil = -1;
                    return false;
                }
                return true;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    // A background operation; a coroutine that yields one waits until isDone.
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal float progressValue;
        internal bool done;

        /// <summary>
        /// Unlike Unity's AsyncOperation, this stub has no completed event or priority. Only the
        /// done flag marks it finished.
        /// </summary>
        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return progressValue; }
        }

        public bool allowSceneActivation { get; set; } = true;
    }
}
