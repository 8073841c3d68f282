/*
 * Binds a view's click to an ICommand. The constructor hooks Click, and SetValueImpl keeps the
 * latest bound command. Each click awaits DelayToPlayAnimation and then runs the command with a
 * null parameter, but only if CanExecute allows it. Dispose unhooks the handler.
 */
using System;
using System.Windows.Input;
using Android.Views;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    /// <summary>
    /// Runs the bound command on click, after the touch feedback has had time to play.
    /// </summary>
    public class ClickDelayedBinding : MvxAndroidTargetBinding
    {
        private ICommand _command;

        public ClickDelayedBinding(View target)
            : base(target)
        {
            target.Click += OnClick;
        }

        public override Type TargetType => typeof(ICommand);

        protected override void SetValueImpl(object target, object value)
        {
            // A value that is not an ICommand leaves the field null, and clicks then do nothing.
            _command = value as ICommand;
        }

        /// <summary>
        /// Async void because it is an event handler. The command is read after the delay, so a
        /// command swapped or disabled meanwhile decides the outcome.
        /// </summary>
        private async void OnClick(object sender, EventArgs e)
        {
            await ((View)sender).DelayToPlayAnimation();

            if (_command?.CanExecute(null) == true)
            {
                _command.Execute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is View view)
            {
                // Without this the view keeps a reference to the binding after it is disposed.
                view.Click -= OnClick;
            }

            base.Dispose(isDisposing);
        }
    }
}
