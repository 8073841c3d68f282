/*
 * Single shared dialog with two number pickers for the lower and upper bound of one zone's range.
 * Show builds and displays the dialog only when no instance exists; later calls only re-bind it to
 * another model, which is how the arrows step between zones without reopening it. The arrows save
 * the picker values into the model and then raise static events carrying the current zone number,
 * leaving list rows to pick the neighbour. Every dismissal also saves, then disposes the dialog
 * and clears the static instance so the next Show builds a fresh one.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure.Extensions;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.Picker
{
    public class ZoneRangePickerDialog : Dialog
    {
        /// <summary>
        /// Static, so handlers outlive any one dialog and subscribers must remove themselves.
        /// </summary>
        public static event EventHandler<SelectFieldEventHandler> SelectNextField;
        public static event EventHandler<SelectFieldEventHandler> SelectPreviousField;

        /// <summary>
        /// The one open dialog, or null when none is shown.
        /// </summary>
        private static ZoneRangePickerDialog _instance;

        private TextViewX _tvZone;
        private View _vZoneColor;
        private NumberPicker _npBottomEnd;
        private NumberPicker _npHighEnd;
        private ImageButton _ibPrev;
        private ImageButton _ibNext;
        private ZoneProfileHeartRateZoneEditItemModel _model;

        public static void Show(Context context, ZoneProfileHeartRateZoneEditItemModel model)
        {
            // Captured before creation so Show is called only for a new dialog; an existing one is
            // just re-bound.
            var createNewInstance = _instance == null;
            if (_instance == null)
            {
                _instance = new ZoneRangePickerDialog(context);
            }
            _instance.Bind(model);
            if (createNewInstance)
            {
                _instance.Show();
            }
        }

        /// <summary>
        /// Does nothing when no dialog is open; otherwise it goes through the overridden Dismiss,
        /// so the values are saved first.
        /// </summary>
        public static void Hide()
        {
            if (_instance == null)
            {
                return;
            }
            _instance.Dismiss();
            ClearInstance();
        }

        private static void ClearInstance()
        {
            _instance = null;
        }

        private ZoneRangePickerDialog(Context context) : base(context)
        {
            var view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.ZonesRangePickerDialog, null);
            Init(view);
            // Must come before SetContentView, since Android refuses window features once content
            // is set.
            RequestWindowFeature((int)WindowFeatures.NoTitle);
            SetContentView(view);
        }

        private void Init(View view)
        {
            _tvZone = view.FindViewById<TextViewX>(Resource.Id.tvZone);
            _vZoneColor = view.FindViewById<View>(Resource.Id.vZoneColor);

            var llContent = view.FindViewById<LinearLayout>(Resource.Id.llContent);
            llContent.SetBackgroundColor(AppRes.ColorGuide.Black.ToAndroidColor());

            _npBottomEnd = view.FindViewById<NumberPicker>(Resource.Id.bottomEnd);
            _npBottomEnd.SetBackgroundColor(AppRes.ColorGuide.Black.ToAndroidColor());

            _npHighEnd = view.FindViewById<NumberPicker>(Resource.Id.highEnd);
            _npHighEnd.SetBackgroundColor(AppRes.ColorGuide.Black.ToAndroidColor());

            _ibPrev = view.FindViewById<ImageButton>(Resource.Id.ibPrev);
            _ibPrev.Click += IbPrev_Click;
            _ibPrev.SetImageResource(Resource.Drawable.ic_arrow_back);
            _ibPrev.Drawable?.SetTint(PrimaryColor);

            _ibNext = view.FindViewById<ImageButton>(Resource.Id.ibNext);
            _ibNext.Click += IbNext_Click;
            _ibNext.SetImageResource(Resource.Drawable.ic_arrow_right);
            _ibNext.Drawable?.SetTint(PrimaryColor);

            var btnHide = view.FindViewById<ButtonX>(Resource.Id.btnHide);
            btnHide.Text = AppRes.Strings.Hide;
            btnHide.Click += BtnHide_Click;
            btnHide.Style = ButtonLabelStyle;
        }

        public void Bind(ZoneProfileHeartRateZoneEditItemModel model)
        {
            _model = model;
            // The title reads the localized zone word followed by the number, for example Zone 3.
            _tvZone.Text = $"{AppRes.Strings.Zone} {model.Number}";
            _vZoneColor.SetBackgroundColor(model.Color.ToAndroidColor());
            UpdateNextPrevButtonStyles();
            BindPickerValues();
        }

        private static readonly Color PrimaryColor = ColorSettings.PrimaryColor.ToAndroidColor();
        private static readonly XStyle ButtonLabelStyle = new XStyle
        {
            Text = ColorSettings.PrimaryColor,
            Text_Pressed = ColorSettings.PrimaryPressedColor,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.GraphikMedium,
            Size = 14
        };

        private void UpdateNextPrevButtonStyles()
        {
            // Next moves to a lower zone number, so it is off for zone 1; previous moves higher
            // and is off for the last zone, ZONES_COUNT. Disabled arrows switch to the dark icon
            // at 70% alpha.
            if (_model.Number > 1)
            {
                _ibNext.Enabled = true;
                _ibNext.SetImageResource(Resource.Drawable.ic_arrow_right);
                _ibNext.Drawable?.SetTint(PrimaryColor);
                _ibNext.Alpha = 1f;
            }
            else
            {
                _ibNext.Enabled = false;
                _ibNext.SetImageResource(Resource.Drawable.ic_arrow_right_dark);
                _ibNext.Drawable?.SetTint(PrimaryColor);
                _ibNext.Alpha = 0.7f;
            }

            if (_model.Number != Core.Constants.ZONES_COUNT)
            {
                _ibPrev.Enabled = true;
                _ibPrev.SetImageResource(Resource.Drawable.ic_arrow_back);
                _ibPrev.Drawable?.SetTint(PrimaryColor);
                _ibPrev.Alpha = 1f;
            }
            else
            {
                _ibPrev.Enabled = false;
                _ibPrev.SetImageResource(Resource.Drawable.ic_arrow_back_dark);
                _ibPrev.Drawable?.SetTint(PrimaryColor);
                _ibPrev.Alpha = 0.7f;
            }
        }

        private void BindPickerValues()
        {
            // The value-changed handlers are off while the range and preselected value are set, so
            // the cross-adjusting rules below only act on values chosen after binding.
            _npBottomEnd.ValueChanged -= NpBottomEnd_ValueChanged;
            _npBottomEnd.MinValue = _model.MinBottomValue;
            _npBottomEnd.MaxValue = _model.MaxBottomValue;
            _npBottomEnd.Value = _model.GetBottomValueToUseAsPreSelectedOnUI();
            _npBottomEnd.ValueChanged += NpBottomEnd_ValueChanged;

            _npHighEnd.ValueChanged -= NpHighEnd_ValueChanged;
            _npHighEnd.MinValue = _model.MinHighValue;
            _npHighEnd.MaxValue = _model.MaxHighValue;
            _npHighEnd.Value = _model.GetHighValueToUseAsPreSelectedOnUI();
            _npHighEnd.ValueChanged += NpHighEnd_ValueChanged;
        }

        private void NpBottomEnd_ValueChanged(object sender, NumberPicker.ValueChangeEventArgs e)
        {
            // Keeps the lower bound strictly below the upper one: moving the bottom to 150 while
            // the top shows 150 pushes the top to 151. Setting Value in code does not raise
            // ValueChanged, so the two handlers do not call each other.
            if (_npBottomEnd.Value >= _npHighEnd.Value)
            {
                _npHighEnd.Value = _npBottomEnd.Value + 1;
            }
        }

        private void NpHighEnd_ValueChanged(object sender, NumberPicker.ValueChangeEventArgs e)
        {
            // Mirror rule: dropping the top to 120 while the bottom shows 120 pulls the bottom
            // down to 119.
            if (_npHighEnd.Value <= _npBottomEnd.Value)
            {
                _npBottomEnd.Value = _npHighEnd.Value - 1;
            }
        }

        private void IbNext_Click(object sender, EventArgs e)
        {
            SavePickerValues();
            // Values are saved before the event so the model is up to date when another row
            // re-binds the dialog.
            SelectNextField?.Invoke(this, new SelectFieldEventHandler(_model.Number));
        }

        private void IbPrev_Click(object sender, EventArgs e)
        {
            SavePickerValues();
            SelectPreviousField?.Invoke(this, new SelectFieldEventHandler(_model.Number));
        }

        private void SavePickerValues()
        {
            _model.SetValues(_npBottomEnd.Value, _npHighEnd.Value);
        }

        private void BtnHide_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Every dismissal, including the Hide button and the static Hide, saves the picker values;
        /// Dispose and ClearInstance follow so this disposed dialog is never re-bound.
        /// </summary>
        public override void Dismiss()
        {
            SavePickerValues();
            base.Dismiss();
            Dispose();
            ClearInstance();
        }

        /// <summary>
        /// Drops the view and model references, so Bind and SavePickerValues must not run on this
        /// object again; ClearInstance keeps Show from reaching it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _vZoneColor = null;
            _npBottomEnd = null;
            _npHighEnd = null;
            _ibPrev = null;
            _ibNext = null;
            _tvZone = null;
            _model = null;
        }
    }
}
