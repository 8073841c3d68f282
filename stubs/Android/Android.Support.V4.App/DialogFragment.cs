// Stands in for Android.Support.V4.App.DialogFragment (and V7 AppCompatDialogFragment): a fragment shown as
// a dialog; the dialog shows while the fragment is started, and dismissing it removes the fragment.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }
}

namespace Android.Support.V4.App
{
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        bool dismissed;
        bool cancelable = true;
        int style;

        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }
        public bool ShowsDialog { get; set; } = true;
        public int Theme { get; private set; }

        public bool Cancelable
        {
            get => cancelable;
            set { cancelable = value; Dialog?.SetCancelable(value); }
        }

        public void SetStyle(int style, int theme)
        {
            this.style = style;
            Theme = theme;
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);
        /// <summary>
        /// Empty here, so the style is not applied; the real one hides the title or blocks input as
        /// the style asks.
        /// </summary>
        public virtual void SetupDialog(Dialog dialog, int style) { }

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            return transaction.Add(this, tag).Commit();
        }

        /// <summary>
        /// Goes through the state-loss path too; the real Dismiss commits normally instead.
        /// </summary>
        public virtual void Dismiss() => DismissAllowingStateLoss();

        public virtual void DismissAllowingStateLoss()
        {
            if (dismissed)
                return;
            dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissed)
                DismissAllowingStateLoss();
        }

        internal override void BeforeCreateView()
        {
            ShowsDialog = ContainerId == 0;
            if (!ShowsDialog)
                return;
            Dialog = OnCreateDialog(null);
            SetupDialog(Dialog, style);
        }

        /// <summary>
        /// Saved dialog state is not restored and the dialog gets no owner activity, unlike the
        /// real fragment.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            if (Dialog == null)
                return;
            if (View != null)
                Dialog.SetContentView(View);
            Dialog.SetCancelable(cancelable);
            Dialog.SetOnCancelListener(this);
            Dialog.SetOnDismissListener(this);
        }

        public override void OnStart() => Dialog?.Show();
        public override void OnStop() => Dialog?.Hide();

        public override void OnDestroyView()
        {
            if (Dialog == null)
                return;
            dismissed = true;
            Dialog.Dismiss();
            Dialog = null;
        }
    }
}
