// Stands in for MvvmCross.Core.ViewModels.MvxViewModel, MvxViewModel<TParameter>,
// MvxViewModelResult<TResult> and MvxViewModel<TParameter, TResult>. Saved state also goes through
// the view model's own public SaveState() (its result's properties are written to the bundle) and
// ReloadState(T) (called with a T read back from the bundle) methods, when it has them.
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        public virtual void ViewCreated()
        {
        }

        public virtual void ViewAppearing()
        {
        }

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDisappearing()
        {
        }

        public virtual void ViewDisappeared()
        {
        }

        public virtual void ViewDestroy(bool viewFinishing = true)
        {
        }

        public void ReloadState(IMvxBundle state)
        {
            var reloadMethods = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "ReloadState" && m.GetParameters().Length == 1
                            && m.GetParameters()[0].ParameterType != typeof(IMvxBundle));
            foreach (var method in reloadMethods)
            {
                method.Invoke(this, new[] { state.Read(method.GetParameters()[0].ParameterType) });
            }

            ReloadFromBundle(state);
        }

        public virtual void Start()
        {
        }

        public void SaveState(IMvxBundle state)
        {
            var saveMethods = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "SaveState" && m.GetParameters().Length == 0 && m.ReturnType != typeof(void));
            foreach (var method in saveMethods)
            {
                state.Write(method.Invoke(this, null));
            }

            SaveStateToBundle(state);
        }

        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
        }

        protected virtual void SaveStateToBundle(IMvxBundle bundle)
        {
        }

        public virtual void Prepare()
        {
        }

        public virtual Task Initialize()
        {
            return Task.CompletedTask;
        }

        public Task InitializeTask { get; set; }
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModelResult<TResult> : MvxViewModel, IMvxViewModelResult<TResult>
    {
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// A view that goes for good without a result gives the awaiting caller the default result.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                CloseCompletionSource?.TrySetResult(null);
            }

            base.ViewDestroy(viewFinishing);
        }
    }

    public abstract class MvxViewModel<TParameter, TResult> : MvxViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);
    }
}
