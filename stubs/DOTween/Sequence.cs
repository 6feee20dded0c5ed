// Replacement for DOTween's Sequence: tweens and callbacks placed on one timeline, run in order.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Places nested tweens and callbacks on one timeline, kept ordered by start time. Apply moves
    /// each started tween to the time since its start and runs each callback once, when the
    /// timeline first reaches it, while parts not yet reached are skipped.
    /// </summary>
    public sealed class Sequence : Tween
    {
        // One part of the timeline: a nested tween or a callback starting at a time.
        class Part
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Part> parts = new List<Part>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            // The sequence now drives the tween, not the frame loop.
            DOTween.Remove(t);
            AddPart(new Part { at = atPosition, tween = t });
            if (atPosition + t.duration > duration)
            {
                duration = atPosition + t.duration;
            }
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(duration, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            AddPart(new Part { at = atPosition, callback = callback });
            if (atPosition > duration)
            {
                duration = atPosition;
            }
            return this;
        }

        // Keeps parts ordered by start time, in the order added for equal times.
        void AddPart(Part part)
        {
            int i = parts.Count;
            while (i > 0 && parts[i - 1].at > part.at)
            {
                i--;
            }
            parts.Insert(i, part);
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float time)
        {
            foreach (Part part in parts.ToArray())
            {
                if (time < part.at)
                {
                    continue;
                }
                if (part.tween != null)
                {
                    part.tween.Goto(time - part.at);
                }
                else if (!part.fired)
                {
                    part.fired = true;
                    DOTween.Call(part.callback);
                }
            }
        }

        internal override bool TargetDestroyed()
        {
            foreach (Part part in parts)
            {
                if (part.tween != null && !part.tween.isDone && part.tween.TargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
