// Stand-in for the DOTween plug-in (DG.Tweening): Transform.DOMove, DOTween.Sequence, Append and
// OnComplete. Tweens run on the frame loop in scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onComplete;

        /// <summary>Advances the tween; true once it has finished and called its OnComplete.</summary>
        internal abstract bool Step(float dt);

        protected bool Complete()
        {
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Vector3 to;
        readonly float duration;
        Vector3 from;
        float elapsed = -1;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            this.target = target; this.to = to; this.duration = duration;
        }

        internal override bool Step(float dt)
        {
            if (elapsed < 0) { from = target.position; elapsed = 0; }
            elapsed += dt;
            // Interpolation is linear, unlike DOTween, whose default ease is OutQuad, so positions
            // partway through differ while the end point matches.
            target.position = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
            return elapsed >= duration && Complete();
        }
    }

    /// <summary>Plays its tweens one after another, then calls its own OnComplete.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int current;

        public Sequence Append(Tween tween)
        {
            Engine.tweens.Remove(tween);
            tweens.Add(tween);
            return this;
        }

        internal override bool Step(float dt)
        {
            for (; current < tweens.Count; current++, dt = 0)
                if (!tweens[current].Step(dt)) return false;
            return Complete();
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new Sequence();
            Engine.tweens.Add(s);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 to, float duration)
        {
            var t = new Tweener(target, to, duration);
            Engine.tweens.Add(t);
            return t;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
