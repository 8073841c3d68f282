/*
 * Adds keyboard and focus handling to the editable value field in today's row of a measure history
 * list. Bind hooks only rows whose item is a MeasureHistoryItemTodayViewModel. Because holders are
 * recycled, each bind first detaches the handlers an earlier bind attached to the same holder, and
 * then attaches new ones that capture the current model. A tap on the row focuses the field.
 * Losing focus tidies the text and hides the keyboard. The IME action and keyboard minimise both
 * move focus to a hidden sibling view, which takes focus away from the field and so runs the
 * focus-lost path.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views.InputMethods;
using Android.Widget;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Views;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class MeasureHistoryRecyclerAdapter : MvxRecyclerAdapterX
    {
        /// <summary>
        /// One detach action per holder that currently has handlers attached. An entry is replaced
        /// on every bind of a today row and is removed when the holder is rebound to any other
        /// item.
        /// </summary>
        private readonly Dictionary<RecyclerView.ViewHolder, Action> _unsubscribers = new Dictionary<RecyclerView.ViewHolder, Action>();

        public MeasureHistoryRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Detaching must come before the item check so that a holder recycled from a today row
            // into another row does not keep handlers that point at the old model.
            Action unsubscribe;
            if (_unsubscribers.TryGetValue(holder, out unsubscribe))
            {
                unsubscribe();
                _unsubscribers.Remove(holder);
            }

            if (GetItem(position) is MeasureHistoryItemTodayViewModel model)
            {
                var edit = holder.ItemView.FindViewById<EditTextX>(Resource.Id.metric_value);
                var focustrick = holder.ItemView.FindViewById<RelativeLayout>(Resource.Id.metric_item_edittext_focustrick);
                if (edit != null)
                { 
                    // The "add" hint shows only while the model has no value yet.
                    edit.Hint = string.IsNullOrEmpty(model.MeasureValue) ? "add" : string.Empty;
                    EventHandler click = (sender, args) =>
                    {
                        edit.RequestFocus();
                    };
                    holder.ItemView.Click += click;

                    var imm = (InputMethodManager)edit.Context.GetSystemService(Context.InputMethodService);
                    // On gaining focus the field clears its hint and asks for the soft keyboard.
                    // On losing focus, one of three branches runs, and then the keyboard is
                    // hidden.
                    EventHandler<View.FocusChangeEventArgs> focusChange = (sender, args) =>
                    {
                        if (args.HasFocus) 
                        {
                            edit.Hint = string.Empty;
                            imm.ShowSoftInput(edit, ShowFlags.Implicit);
                            return;
                        }

                        // Typed text wins. A trailing '.' or ',' makes the regex drop every
                        // non-digit, so "72." becomes "72". Text without such an ending is left as
                        // typed.
                        if (edit.Text.Length > 0)
                        {
                            edit.Hint = string.Empty;
                            char lastChar = edit.Text[edit.Text.Length - 1];
                            if (new[] { '.', ',' }.Contains(lastChar))
                                edit.Text = Regex.Replace(edit.Text, @"\D", "");
                        }
                        else if (string.IsNullOrEmpty(model.MeasureValue))
                        {
                            // No text and no stored value: the placeholder hint comes back.
                            edit.Hint = "add";
                        }
                        else
                        {
                            // The field was cleared but the model still holds a value, so the
                            // model's value is put back. Leaving the field empty therefore does
                            // not erase a measurement.
                            edit.Hint = string.Empty;
                            edit.Text = model.MeasureValue;
                        }

                        imm.HideSoftInputFromWindow(edit.WindowToken, HideSoftInputFlags.None);
                    };
                    edit.FocusChange += focusChange;

                    // The IME action moves focus to the hidden sibling, which takes focus off the
                    // field and so runs the focus-lost branch above.
                    EventHandler<TextView.EditorActionEventArgs> editorAction = (sender, args) =>
                    {
                        focustrick.RequestFocus();
                    };
                    edit.EditorAction += editorAction;

                    // This is a plain assignment rather than an event subscription, so each bind
                    // replaces it and the detach action does not need to undo it.
                    edit.OnKeyboardMinimize = () =>
                    {
                        focustrick.RequestFocus();
                    };

                    EventHandler<TextChangedEventArgs> textChanged = (sender, args) =>
                    {
                        // Places the cursor after the last character whenever the text changes,
                        // including when the focus handler replaces the text.
                        edit.SetSelection(args.Text.Count());
                    };
                    edit.TextChanged += textChanged;

                    var itemView = holder.ItemView;
                    // The lambda captures itemView and edit from this bind, so it later detaches
                    // exactly the handlers added here.
                    _unsubscribers[holder] = () =>
                    {
                        itemView.Click -= click;
                        edit.FocusChange -= focusChange;
                        edit.EditorAction -= editorAction;
                        edit.TextChanged -= textChanged;
                    };
                }
            }

            base.OnBindViewHolder(holder, position);
        }
    }
}
