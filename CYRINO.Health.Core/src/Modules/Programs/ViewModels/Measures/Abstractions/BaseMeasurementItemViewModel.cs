/*
 * Backs one editable entry in a weekly measurement list. The constructor copies the name, unit,
 * type and instruction link from the measurement model, and it sets the starting value through the
 * validator the subclass provides. Every later assignment of MeasureValue is also passed through
 * that validator, and the result is normalized on read. MeasureInfoCommand opens the instruction
 * page only after a successful connection check; otherwise it shows a toast. Subclasses choose the
 * validator and the analytics call.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions
{
    public abstract class BaseMeasurementItemViewModel : MvxNotifyPropertyChanged, IMeasurementItem
    {
        private readonly IToastHelper _toastHelper;
        private readonly IWebOpener _webOpener;
        private readonly IReachability _reachability;
        private string _measureName;
        private string _measureUnit;
        private string _measureValue;

        protected abstract void TrackInfoAnalitics();

        protected BaseMeasureValidator Validator { get; }

        public string Placeholder { get; } = "Add measurement";

        public XStyle MeasureNameStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17f,
            LetterSpacing = 00f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
        };
        public XStyle MeasureValueStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            Text_Focused = AppRes.ColorGuide.Green,
            Text_Hint = AppRes.ColorGuide.Green,
            Text_Hint_Disabled = AppRes.ColorGuide.Green,
            Text_Hint_Pressed = AppRes.ColorGuide.Green,
        };
        protected BaseMeasurementItemViewModel(IMeasurementModel measurementModel, decimal? value, int position, IToastHelper toastHelper, IWebOpener webOpener, IReachability reachability, BaseMeasureValidator validator) 
        {
            _toastHelper = toastHelper;
            _webOpener = webOpener;
            _reachability = reachability;
            // Must be assigned before MeasureValue below, because the MeasureValue setter calls
            // Validator.Validate and would otherwise hit a null reference.
            Validator = validator;

            // A null value becomes an empty string before validation.
            MeasureValue = value?.ToString() ?? string.Empty;
            // Snapshot of the validated starting value as read through the getter.
            PreviousMeasureValue = MeasureValue;
            MeasureName = measurementModel.Name;
            MeasureUnit = measurementModel.MeasurementType.Unit();
            Position = position;
            MeasureType = measurementModel.MeasurementType;
            WebUrl = measurementModel.MeasurementInstructionsLocation;
        }

        public int Position { get; set; }

        public string WebUrl { get; set; }

        public string PreviousMeasureValue { get; set; }

        public string MeasureUnit
        {
            get => _measureUnit;
            set => SetProperty(ref _measureUnit, value);
        }

        public string MeasureName
        {
            get => _measureName;
            set => SetProperty(ref _measureName, value);
        }

        public string MeasureValue
        {
            // Commas are turned into dots on read only, so "72,5" is stored as it is and read as
            // "72.5".
            get => _measureValue?.Replace(",", ".");
            set
            {
                // The validator receives the new input and the previously stored raw value, and
                // whatever it returns becomes the stored value.
                _measureValue = Validator.Validate(value, _measureValue);
                RaisePropertyChanged(() => MeasureValue);
                // Raised as well because IsMeasureUnitVisible is derived from MeasureValue.
                RaisePropertyChanged(() => IsMeasureUnitVisible);
            }
        }

        /// <summary>
        /// The unit label shows only when the normalized value is non-empty.
        /// </summary>
        public bool IsMeasureUnitVisible => !String.IsNullOrEmpty(MeasureValue);

        public MeasurementType MeasureType { get; set; }

        public ICommand MeasureInfoCommand
        {
            get
            {
                // A new command is built on each read. Analytics is tracked only when the
                // connection check succeeds.
                return new AlbevanAsyncCommand(async () =>
                {
                    if (await _reachability.CheckInternetConnectionStatusAsync() == NetworkStatus.Success)
                    {
                        TrackInfoAnalitics();
                        _webOpener.OpenSimpleWebPage(WebUrl, MeasureName);
                    }
                    else
                    {
                        _toastHelper.ShowMessage("You have no internet connection. Try again later.", ToastType.Default);
                    }
                });
            }
        }
    }
}
