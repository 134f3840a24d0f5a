// Stand-ins for TextMesh Pro, the anti-cheat types and DOTween. This DOTween has no clock: a tween
// takes its end value and runs OnComplete when the host calls DOTween.CompleteAll(); one looped
// forever never completes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
}

namespace DG.Tweening
{
    public enum Ease
    {
        OutBack,
        InBack
    }

    public class Tween
    {
        internal Action apply;
        internal Action onComplete;
        internal bool relative;
        internal int loops = 1;

        /// <summary>
        /// The ease is ignored here, whereas real DOTween shapes the tween's motion by it over the
        /// duration.
        /// </summary>
        public Tween SetEase(Ease ease) => this;

        public Tween OnComplete(Action action)
        {
            this.onComplete = action;
            return this;
        }

        public Tween SetRelative(bool relative)
        {
            this.relative = relative;
            return this;
        }

        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal static Tween start(Action apply)
        {
            Tween tween = new Tween { apply = apply };
            running.Add(tween);
            return tween;
        }

        public static void CompleteAll()
        {
            foreach(Tween tween in running.FindAll(tween => tween.loops != -1))
            {
                running.Remove(tween);
                tween.apply();
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration) => DOTween.start(() => target.localScale = new Vector3(endValue, endValue, endValue));

        public static Tween DOFade(this Image target, float endValue, float duration) => DOTween.start(() => target.color.a = endValue);

        /// <summary>
        /// Jump power, jump count, duration and snapping are ignored here, so the target lands on
        /// its end position with no arc.
        /// </summary>
        public static Tween DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
        {
            Tween tween = null;
            tween = DOTween.start(() => target.localPosition = tween.relative ? target.localPosition + endValue : endValue);
            return tween;
        }
    }
}
