using UnityEngine;

namespace UEDialog
{
    /// <summary>
    /// Tweens the value of the UISlider (or progress bar) on the same object. Example: from 0.2
    /// to 1 at factor 0.5 gives a value of 0.6.
    /// </summary>
    [AddComponentMenu("NGUI/Tween/Tween UISlider")]
    public class TweenUISlider : UITweener
    {
        public float from = 0f;
        public float to = 1f;

        private UIProgressBar mSlider;

        public UIProgressBar cachedSlider
        {
            get
            {
                if (mSlider == null)
                {
                    mSlider = GetComponent<UIProgressBar>();
                }
                return mSlider;
            }
        }

        public float value
        {
            get { return cachedSlider.value; }
            set { cachedSlider.value = value; }
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = Mathf.Lerp(from, to, factor);
        }

        public override void SetStartToCurrentValue() { from = value; }

        public override void SetEndToCurrentValue() { to = value; }
    }
}
