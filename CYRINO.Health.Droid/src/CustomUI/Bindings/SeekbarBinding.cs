using System;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    /// <summary>
    /// Moves the progress to the seek bar, and the user's drags back to the view model.
    /// </summary>
    public class SeekbarBinding : MvxAndroidTargetBinding
    {
        public SeekbarBinding(SeekBar target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            ((SeekBar)target).Progress = (int)value;
        }

        public override void SubscribeToEvents()
        {
            if (Target is SeekBar seekBar)
            {
                seekBar.ProgressChanged += OnProgressChanged;
            }
        }

        /// <summary>
        /// Changes made from the view model are not sent back.
        /// </summary>
        private void OnProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            if (e.FromUser)
            {
                FireValueChanged(e.Progress);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is SeekBar seekBar)
            {
                seekBar.ProgressChanged -= OnProgressChanged;
            }

            base.Dispose(isDisposing);
        }
    }
}
