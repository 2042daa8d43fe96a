// Stand-in for DOTween Pro's DOTweenAnimation component: an inspector-set move/scale tween, played on Start if autoPlay, restarted by id.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>
        /// This stub has only these four types, while DOTween Pro's component also covers rotation,
        /// fades, colours and more.
        /// </summary>
        public enum AnimationType { None, Move, LocalMove, Scale }

        public string id = "";
        public AnimationType animationType = AnimationType.None;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public Vector3 endValueV3;
        public bool isRelative;
        public bool autoPlay = true;

        private bool hasStart;
        private Vector3 startValue;
        private Tweener tween;

        private void Start()
        {
            if (autoPlay) Play();
        }

        // Restarts this object's animations with that id from their start values.
        public void DORestartById(string id)
        {
            // Only animations on this same GameObject restart here, while DOTween Pro's
            // DORestartById restarts every tween with that id.
            foreach (DOTweenAnimation a in GetComponentsInChildren<DOTweenAnimation>(true))
                if (a.gameObject == gameObject && a.id == id) a.Play();
        }

        private Vector3 Value
        {
            get { return animationType == AnimationType.Move ? transform.position : animationType == AnimationType.LocalMove ? transform.localPosition : transform.localScale; }
            set
            {
                if (animationType == AnimationType.Move) transform.position = value;
                else if (animationType == AnimationType.LocalMove) transform.localPosition = value;
                else transform.localScale = value;
            }
        }

        private void Play()
        {
            if (animationType == AnimationType.None) return;
            if (tween != null) tween.Kill();
            if (!hasStart) { hasStart = true; startValue = Value; }
            Value = startValue;
            Vector3 from = startValue;
            Vector3 to = isRelative ? from + endValueV3 : endValueV3;
            tween = DOTween.Add(new Tweener(this, duration, null, (e, l) => Value = ShortcutExtensions.Lerp(from, to, e)) { ease = easeType, elapsed = -delay });
        }
    }
}
