// Stand-in for DOTween's shortcut extension methods (DG.Tweening.ShortcutExtensions, ShortcutExtensions46): the ones this game calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

        static float Lerp(float a, float b, float p) => a + (b - a) * p;

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// The snapping argument is ignored here and in the other moves. In DOTween, true rounds
        /// the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => DOTween.Make(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, Lerp);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => DOTween.Make(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, Lerp);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Make(target, () => target.position, v => target.position = v, endValue, duration, Lerp);

        /// <summary>
        /// The Euler angles are interpolated straight, component by component. DOTween's
        /// RotateMode.Fast takes the shortest way round, whereas here going from 350 to 10 degrees
        /// turns back through 340 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => DOTween.Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Lerp);

        // The blendable tweens add their change on top of whatever else moves the value.
        static Tweener By(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 by, float duration)
        {
            Vector3 done = Vector3.zero;
            return DOTween.Make(target, () => 0f, p =>
            {
                set(get() + by * p - done);
                done = by * p;
            }, 1f, duration, Lerp);
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
            => By(target, () => target.localScale, v => target.localScale = v, byValue, duration);

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
            => By(target, () => target.localPosition, v => target.localPosition = v, byValue, duration);

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
            => By(target, () => target.position, v => target.position = v, byValue, duration);

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
            => By(target, () => target.localEulerAngles, v => target.localEulerAngles = v, byValue, duration);

        // Straight lines through the waypoints (the curve type is not drawn); OnWaypointChange gets n + 1
        // when waypoint n is reached, its index counting the start as 0.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            var points = new Vector3[path.Length + 1];
            var at = new float[points.Length];
            int reached = 0;
            Tweener t = null;
            t = DOTween.Make(target, () =>
            {
                points[0] = target.localPosition;
                Array.Copy(path, 0, points, 1, path.Length);
                for (int i = 1; i < points.Length; i++)
                {
                    at[i] = at[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                }
                return 0f;
            }, p =>
            {
                float d = p * at[at.Length - 1];
                int i = 1;
                while (i < at.Length - 1 && at[i] < d)
                {
                    i++;
                }
                float seg = at[i] - at[i - 1];
                target.localPosition = Lerp(points[i - 1], points[i], seg > 0 ? (d - at[i - 1]) / seg : 1);
                while (reached < path.Length && at[reached + 1] <= d && !t.killed)
                {
                    reached++;
                    t.onWaypoint?.Invoke(reached);
                }
            }, 1f, duration, Lerp);
            return t;
        }
    }

    public static class ShortcutExtensions46
    {
        /// <summary>
        /// DOTween starts these at the current alpha or color too. The difference is timing: here
        /// the start value is read on the first frame the tween advances.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => DOTween.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration, (a, b, p) => a + (b - a) * p);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
            => DOTween.Make(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b, p) => new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p));

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, (a, b, p) => a + (b - a) * p);
    }
}
