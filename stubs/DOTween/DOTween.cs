// Replacement for DOTween's DOTween class: keeps the live tweens and moves them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenDriver driver;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        // A new tween plays from the next tick of the frame loop.
        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                // The driver is gone with its engine state (or never made): start afresh.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenDriver>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        // Moves every live tween on by dt seconds; finished ones and those on destroyed targets leave.
        internal static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.isDone && t.TargetDestroyed())
                {
                    t.isDone = true;
                }
                if (!t.isDone && t.isPlaying)
                {
                    t.Goto(t.elapsed + dt);
                }
                if (t.isDone)
                {
                    tweens.Remove(t);
                }
            }
        }

        // Runs a tween callback; an error in it is logged and does not stop the other tweens.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween callback error: " + e);
            }
        }
    }

    // Hidden object that ticks the tweens with game time each frame.
    internal class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
