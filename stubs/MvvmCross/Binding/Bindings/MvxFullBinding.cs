// Stands in for MvvmCross.Binding.Bindings.MvxFullBinding: joins a source path of the data context
// and a target binding. Source to target (OneWay, TwoWay, OneTime): the source value, converted,
// is set on the target now and (except OneTime) on each change. Target to source (TwoWay,
// OneWayToSource): the target's changes, converted back, are written to the source. A path that
// cannot be read gives the fallback value; failures are traced, not thrown.
using System;
using System.Globalization;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// Default mode becomes the target binding's own default, and a target with no binding of that
    /// name throws during construction. Each DataContext set disposes the previous path reader and
    /// builds a new one. While a value is being pushed to the target, _settingTarget makes
    /// OnTargetValueChanged ignore the target's echo, so a two-way push is not written back. Target
    /// changes that arrive before any DataContext is set are dropped.
    /// </summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _targetBinding;
        private readonly MvxBindingMode _mode;
        private MvxPathSourceBinding _sourceBinding;
        private object _dataContext;
        private bool _settingTarget;

        /// <summary>
        /// The target binding comes from the registered factory registry (one without custom bindings if none is).
        /// </summary>
        public MvxFullBinding(object target, MvxBindingDescription description)
        {
            _description = description;
            var registry = Mvx.TryResolve<IMvxTargetBindingFactoryRegistry>(out var registered)
                ? registered
                : new MvxTargetBindingFactoryRegistry();
            if (!registry.TryCreateBinding(target, description.TargetName, out _targetBinding))
            {
                throw new MvxException($"{target?.GetType().Name} has no bindable target '{description.TargetName}'");
            }

            _mode = description.Mode == MvxBindingMode.Default ? _targetBinding.DefaultMode : description.Mode;
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _targetBinding.ValueChanged += OnTargetValueChanged;
                _targetBinding.SubscribeToEvents();
            }
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                _sourceBinding?.Dispose();
                _sourceBinding = new MvxPathSourceBinding(value, _description.SourcePath);
                if (_mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay)
                {
                    _sourceBinding.Changed += (sender, e) => UpdateTargetFromSource();
                }

                if (_mode != MvxBindingMode.OneWayToSource)
                {
                    UpdateTargetFromSource();
                }
            }
        }

        private void UpdateTargetFromSource()
        {
            try
            {
                var value = _sourceBinding.TryGetValue(out var sourceValue) ? sourceValue : _description.FallbackValue;
                if (_description.Converter != null)
                {
                    value = _description.Converter.Convert(value, _targetBinding.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }

                _settingTarget = true;
                _targetBinding.SetValue(value);
            }
            catch (Exception exception)
            {
                MvxBindingTrace.Trace(MvxTraceLevel.Error, "Problem setting target {0} from source {1}: {2}", _description.TargetName, _description.SourcePath, exception);
            }
            finally
            {
                _settingTarget = false;
            }
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_settingTarget || _sourceBinding == null)
            {
                return;
            }

            try
            {
                var value = e.Value;
                if (_description.Converter != null)
                {
                    value = _description.Converter.ConvertBack(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }

                _sourceBinding.SetValue(value);
            }
            catch (Exception exception)
            {
                MvxBindingTrace.Trace(MvxTraceLevel.Error, "Problem setting source {0} from target {1}: {2}", _description.SourcePath, _description.TargetName, exception);
            }
        }

        public void Dispose()
        {
            _sourceBinding?.Dispose();
            _sourceBinding = null;
            _targetBinding.ValueChanged -= OnTargetValueChanged;
            _targetBinding.Dispose();
        }
    }
}
