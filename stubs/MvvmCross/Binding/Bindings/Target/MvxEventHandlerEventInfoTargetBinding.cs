// Stands in for MvvmCross.Binding.Bindings.Target.MvxEventHandlerEventInfoTargetBinding: binds an
// EventHandler event of the target (a view's Click) to a command, run each time the event is raised
// when it can execute.
using System;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxEventHandlerEventInfoTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private ICommand _command;

        public MvxEventHandlerEventInfoTargetBinding(object target, EventInfo targetEvent)
            : base(target)
        {
            _event = targetEvent;
            _event.AddEventHandler(target, new EventHandler(OnEvent));
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            if (_command != null && _command.CanExecute(null))
            {
                _command.Execute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            var target = Target;
            if (isDisposing && target != null)
            {
                _event.RemoveEventHandler(target, new EventHandler(OnEvent));
            }

            base.Dispose(isDisposing);
        }
    }
}
