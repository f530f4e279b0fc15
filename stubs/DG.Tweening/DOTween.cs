// Stand-in for the DOTween tween library (namespace DG.Tweening): tweens, sequences, eases and loops.
// The engine stand-in's frame loop advances every running tween through DOTween.F_Step.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InCubic, OutCubic }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object _target;
        internal float _duration, _pos;
        internal int _loops = 1;
        internal LoopType _loopType;
        internal Ease _ease = Ease.OutQuad;
        internal bool _independent, _killed, _sequenced, _started, _completed;
        internal TweenCallback _onComplete;

        internal float FullDuration => _loops < 0 ? float.PositiveInfinity : _duration * _loops;

        /// <summary>Stops the tween where it is. A tween inside a sequence is killed with its sequence.</summary>
        public void Kill()
        {
            if (_killed || _sequenced) return;
            _killed = true;
            DOTween._tweens.Remove(this);
        }

        internal void Complete() { _completed = true; if (_onComplete != null) UnityEngine.EngineLoop.Guard(() => _onComplete()); }

        /// <summary>Sets the state at time t counted over all loops (0..FullDuration).</summary>
        internal void Goto(float t)
        {
            _started = true;
            _pos = t;
            int loop = 0;
            float f = 1;
            if (_duration > 0)
            {
                loop = (int)Math.Floor(t / _duration);
                if (_loops > 0 && loop >= _loops) loop = _loops - 1;
                f = Math.Clamp((t - loop * _duration) / _duration, 0f, 1f);
            }
            if (_loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1 - f;
            Apply(f <= 0 ? 0 : f >= 1 ? 1 : Eval(_ease, f));
        }

        /// <summary>Sets the value for an eased fraction k (0 = start, 1 = end).</summary>
        internal abstract void Apply(float k);

        static float Eval(Ease e, float f)
        {
            switch (e)
            {
                case Ease.Linear: return f;
                case Ease.InCubic: return f * f * f;
                case Ease.OutCubic: return 1 - (1 - f) * (1 - f) * (1 - f);
                default: return 1 - (1 - f) * (1 - f); // OutQuad, the library's default
            }
        }
    }

    /// <summary>A tween of one value: reads the start value when it first runs, then sets the eased value.</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> _begin;
        Action<float> _apply;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            _target = target; _duration = duration; _begin = begin;
            DOTween._tweens.Add(this);
        }

        internal override void Apply(float k)
        {
            if (DOTween.Dead(_target)) return;
            _apply ??= _begin();
            _apply(k);
        }
    }

    /// <summary>Tweens played one after another (Append) with waits between (AppendInterval).</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t)> _items = new List<(float, Tween)>();

        internal Sequence() { _ease = Ease.Linear; DOTween._tweens.Add(this); }

        public Sequence Append(Tween t)
        {
            t._sequenced = true;
            DOTween._tweens.Remove(t);
            _items.Add((_duration, t));
            _duration += t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval) { _duration += interval; return this; }

        internal override void Apply(float k)
        {
            float time = k * _duration;
            foreach (var (at, t) in _items)
            {
                if (time < at && !t._started) continue;
                float lt = Math.Clamp(time - at, 0, t.FullDuration);
                t.Goto(lt);
                if (lt >= t.FullDuration && !t._completed) t.Complete();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> _tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static bool Dead(object target) => target is UnityEngine.Object o && o == null;

        /// <summary>Kills the running tweens whose own target is target (not the sequences holding one).</summary>
        internal static int Kill(object target)
        {
            int n = 0;
            foreach (var t in _tweens.ToArray())
                if (!t._killed && ReferenceEquals(t._target, target)) { t.Kill(); n++; }
            return n;
        }

        /// <summary>Called by the frame loop once per frame, after coroutines.</summary>
        internal static void F_Step(float scaledDelta, float unscaledDelta)
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t._killed || t._sequenced) continue;
                if (Dead(t._target)) { t._killed = true; _tweens.Remove(t); continue; }
                float pos = t._pos + (t._independent ? unscaledDelta : scaledDelta);
                if (t._loops < 0 && t._duration > 0) pos %= 2 * t._duration; // keeps the yoyo parity
                float full = t.FullDuration;
                if (pos < full - 1e-5f) { t.Goto(pos); continue; } // float sums of steps may fall just short
                t.Goto(full);
                t._killed = true;
                _tweens.Remove(t);
                t.Complete();
            }
        }

        /// <summary>Drops every tween (scene reset).</summary>
        internal static void F_Clear() { foreach (var t in _tweens) t._killed = true; _tweens.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t._ease = ease; return t; }

        /// <summary>loops -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        { t._loops = loops == 0 ? 1 : loops; t._loopType = loopType; return t; }

        /// <summary>true: advances on unscaled time, so it runs while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t._independent = isIndependentUpdate; return t; }

        /// <summary>DOKill on target kills the tween (for a sequence: the sequence and all it holds).</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween { t._target = target; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t._onComplete = action; return t; }
    }
}
