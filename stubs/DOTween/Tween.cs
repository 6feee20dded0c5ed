// Replacement for DOTween's Tween, Tweener and TweenCallback: a value moved over a duration in game time.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool isPlaying = true;
        internal bool isDone;
        internal bool started;
        internal TweenCallback onComplete;

        // Sets the tween to the given time (0..duration); runs its start-up on first use.
        internal void Goto(float time)
        {
            if (isDone)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = Math.Min(time, duration);
            Apply(elapsed);
            if (elapsed >= duration)
            {
                isDone = true;
                DOTween.Call(onComplete);
            }
        }

        internal abstract void Startup();

        internal abstract void Apply(float time);

        // True when the object the tween moves has been destroyed.
        internal abstract bool TargetDestroyed();
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Action startup;
        readonly Action<float> apply;

        // apply gets the progress from 0 to 1; startup reads the start value.
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float time)
        {
            // Linear ease.
            apply(duration > 0f ? time / duration : 1f);
        }

        internal override bool TargetDestroyed()
        {
            return (object)target != null && target == null;
        }
    }
}
