/*
 * Adds keyboard, focus and IME navigation to the value field of each measurement row in a short
 * measure entry list. Every bind first detaches the handlers a previous bind left on the same
 * holder, then records the model's current value as the fallback for its view-model type, and
 * attaches fresh handlers. The first two positions get a Next action and the third gets Done,
 * which ends editing by moving focus to a hidden sibling view. When the field loses focus and is
 * empty, it restores the value recorded at bind time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class MeasureRecyclerAdapter : MvxRecyclerAdapterX
    {
        /// <summary>
        /// Value captured at bind time, keyed by the item's runtime type rather than by position.
        /// Two items of the same type share one entry, and the later bind overwrites it.
        /// </summary>
        private readonly Dictionary<Type, string> _oldValues = new Dictionary<Type, string>();

        /// <summary>
        /// Detach action for each holder that has handlers attached. It is removed when the holder
        /// is rebound, and for a measurement row it is replaced.
        /// </summary>
        private readonly Dictionary<RecyclerView.ViewHolder, Action> _unsubscribers = new Dictionary<RecyclerView.ViewHolder, Action>();

        public MeasureRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            Action unsubscribe;
            // Must run before anything else, because recycled holders would otherwise pile up
            // handlers bound to earlier models.
            if (_unsubscribers.TryGetValue(holder, out unsubscribe))
            {
                unsubscribe();
                _unsubscribers.Remove(holder);
            }

            var item = GetItem(position);

            var model = item as BaseMeasurementItemViewModel;
            var edit = holder.ItemView.FindViewById<EditTextX>(Resource.Id.metric_value);
            if (model != null && edit != null)
            {
                _oldValues[item.GetType()] = model.MeasureValue;
                var imm = (InputMethodManager)edit.Context.GetSystemService(Context.InputMethodService);
                // The model's placeholder is shown only while it has no value.
                edit.Hint = string.IsNullOrEmpty(model.MeasureValue) ? model.Placeholder : string.Empty;
                var focustrick = holder.ItemView.FindViewById<RelativeLayout>(Resource.Id.metric_item_edittext_focustrick);
                // The focus sink stays unfocusable between uses, so that normal focus traversal
                // and touch never land on it.
                focustrick.Focusable = false;
                focustrick.FocusableInTouchMode = false;
                // Briefly makes the sink focusable, moves focus onto it, and locks it again.
                // Taking focus from the field is what runs the focus-lost handler below.
                RequestFocusDelegate focusDelegate = () =>
                {
                    focustrick.Focusable = true;
                    focustrick.FocusableInTouchMode = true;
                    focustrick.RequestFocus();
                    focustrick.Focusable = false;
                    focustrick.FocusableInTouchMode = false;
                };

                // Stays null for every position except 2, so the detach action has to check it
                // before unsubscribing.
                EventHandler<TextView.EditorActionEventArgs> editorAction = null;

                // Positions 0 and 1 move to the next field and position 2 closes editing. Any
                // other position leaves ImeOptions as the view already had them.
                switch (position)
                {
                    case 0:
                        edit.ImeOptions = ImeAction.Next;
                        break;
                    case 1:
                        edit.ImeOptions = ImeAction.Next;
                        break;
                    case 2:
                        edit.ImeOptions = ImeAction.Done;
                        editorAction = (sender, args) =>
                        {
                            focusDelegate();
                        };
                        edit.EditorAction += editorAction;
                        break;
                }
                
                EventHandler click = (sender, args) =>
                {
                    edit.RequestFocus();
                };
                holder.ItemView.Click += click;

                // Gaining focus clears the hint and shows the keyboard. Losing focus runs one of
                // three branches and then hides the keyboard.
                EventHandler<View.FocusChangeEventArgs> focusChange = (sender, args) =>
                {
                    if (args.HasFocus)
                    {
                        edit.Hint = string.Empty;
                        imm.ShowSoftInput(edit, ShowFlags.Implicit);
                        return;
                    }

                    // Entered text is kept. If it ends in '.' or ',', every non-digit is removed,
                    // for example "12," becomes "12".
                    if (edit.Text.Length > 0)
                    {
                        edit.Hint = string.Empty;
                        char lastChar = edit.Text[edit.Text.Length - 1];
                        if (new[] { '.', ',' }.Contains(lastChar))
                            edit.Text = Regex.Replace(edit.Text, @"\D", "");
                    }
                    else if (string.IsNullOrEmpty(_oldValues[model.GetType()]))
                    {
                        edit.Hint = model.Placeholder;
                    }
                    else
                    {
                        // The field is empty but a value was recorded at bind time, so that value
                        // is written back instead of leaving the field blank.
                        edit.Hint = string.Empty;
                        edit.Text = _oldValues[model.GetType()];
                    }

                    imm.HideSoftInputFromWindow(edit.WindowToken, HideSoftInputFlags.None);
                };
                edit.FocusChange += focusChange;

                EventHandler<TextChangedEventArgs> textChanged = (sender, args) =>
                {
                    // Keeps the cursor at the end of the text after every change, including the
                    // restore above.
                    edit.SetSelection(args.Text.Count());
                };
                edit.TextChanged += textChanged;

                var itemView = holder.ItemView;
                // Captures this bind's itemView, edit and handlers, so that it removes exactly
                // what this call attached.
                _unsubscribers[holder] = () =>
                {
                    if (editorAction != null)
                        edit.EditorAction -= editorAction;
                    itemView.Click -= click;
                    edit.FocusChange -= focusChange;
                    edit.TextChanged -= textChanged;
                };

                // Assigned rather than subscribed, so the next bind overwrites it. Closing the
                // keyboard therefore leaves the field the same way the Done action does.
                edit.OnKeyboardMinimize = () =>
                {
                    focusDelegate();
                };
            }

            base.OnBindViewHolder(holder, position);
        }

        /// <summary>
        /// Parameterless callback type for the focus-moving lambda used by the Done action and
        /// keyboard minimise.
        /// </summary>
        private delegate void RequestFocusDelegate();
    }
}
