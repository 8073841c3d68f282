// Stands in for Android.Support.V4.App.FragmentManager and FragmentTransaction: added fragments, their
// views put into the container views, transactions run on the main loop, and a back stack that undoes them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        readonly FragmentActivity activity;
        readonly Fragment parent;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        readonly List<Action> pending = new List<Action>();
        int state;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            this.parent = parent;
            state = parent?.State ?? 0;
        }

        public IList<Fragment> Fragments => added.ToList();
        public int BackStackEntryCount => backStack.Count;
        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];
        public bool IsDestroyed => state == Fragment.Initializing && activity?.IsDestroyed == true;
        /// <summary>
        /// Always false, so no commit here ever fails for state loss as the real one does after
        /// state is saved.
        /// </summary>
        public bool IsStateSaved => false;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        // By container id (a fragment shown, else one a back stack entry keeps); a frame that holds the
        // frames fragments go into answers with the fragment shown last in any of them.
        public Fragment FindFragmentById(int id) =>
            added.LastOrDefault(f => f.Id == id) ?? backStack.SelectMany(t => t.Fragments).LastOrDefault(f => f.Id == id)
            ?? added.LastOrDefault(f => Within(Container(f.ContainerId), id));

        static bool Within(View view, int id) => view != null && (view.Id == id || Within(view.Parent as View, id));

        public Fragment FindFragmentByTag(string tag) =>
            added.LastOrDefault(f => f.Tag == tag) ?? backStack.SelectMany(t => t.Fragments).LastOrDefault(f => f.Tag == tag);

        internal void Enqueue(Action work)
        {
            pending.Add(work);
            Handler.Main.Post(() => ExecutePendingTransactions());
        }

        public bool ExecutePendingTransactions()
        {
            var any = pending.Count > 0;
            while (pending.Count > 0)
            {
                var work = pending[0];
                pending.RemoveAt(0);
                work();
            }
            return any;
        }

        public void PopBackStack() => Enqueue(() => Pop(null, 0));
        public void PopBackStack(string name, int flags) => Enqueue(() => Pop(name, flags));

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            return Pop(null, 0);
        }

        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            return Pop(name, flags);
        }

        // Undoes the top transaction, or those above the one named (and that one too when inclusive).
        bool Pop(string name, int flags)
        {
            // With no name only the top entry goes, even when the inclusive flag is set; the real
            // manager then empties the whole stack.
            var count = 1;
            if (name != null)
            {
                var index = backStack.FindLastIndex(t => t.Name == name);
                if (index < 0)
                    return false;
                count = backStack.Count - index - ((flags & PopBackStackInclusive) != 0 ? 0 : 1);
            }
            if (backStack.Count == 0 || count <= 0)
                return false;
            for (var i = 0; i < count; i++)
            {
                var transaction = backStack[backStack.Count - 1];
                backStack.RemoveAt(backStack.Count - 1);
                transaction.Undo();
            }
            return true;
        }

        internal void Commit(FragmentTransaction transaction)
        {
            transaction.Do();
            if (transaction.AddedToBackStack)
                backStack.Add(transaction);
        }

        internal void Add(Fragment fragment, int containerId, string tag, int minimumState = 0)
        {
            fragment.ContainerId = containerId;
            fragment.Tag = tag ?? fragment.Tag;
            fragment.FragmentManager = this;
            fragment.Activity = activity;
            fragment.ParentFragment = parent;
            fragment.IsAdded = true;
            fragment.IsRemoving = false;
            // A fragment already added is added again here; the real manager throws for that.
            added.Add(fragment);
            Move(fragment, Math.Max(state, minimumState));
            if (fragment.HasOptionsMenu)
                activity?.InvalidateOptionsMenu();
        }

        // A fragment that a back stack entry removes keeps its instance (view destroyed, not the fragment).
        internal void Remove(Fragment fragment, bool inBackStack = false)
        {
            if (!added.Remove(fragment))
                return;
            fragment.IsRemoving = true;
            Move(fragment, inBackStack ? Fragment.Created : Fragment.Initializing);
            fragment.IsAdded = false;
            if (fragment.HasOptionsMenu)
                activity?.InvalidateOptionsMenu();
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden)
                return;
            fragment.IsHidden = hidden;
            if (fragment.View != null)
                fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
            if (fragment.HasOptionsMenu)
                activity?.InvalidateOptionsMenu();
        }

        // What a replace into the container takes out: the fragments in it and, where frames stand stacked
        // in one frame (one place on the screen under several ids), those in the frames beside it.
        internal IEnumerable<Fragment> InContainer(int containerId)
        {
            var place = Container(containerId)?.Parent as FrameLayout;
            return added.Where(f => f.ContainerId == containerId || place != null && Container(f.ContainerId)?.Parent == place).ToList();
        }

        ViewGroup Container(int containerId) =>
            containerId == 0 ? null : (parent == null ? activity.FindViewById(containerId) : parent.View?.FindViewById(containerId)) as ViewGroup;

        // Moves every added fragment to the state of the activity or parent fragment.
        internal void MoveToState(int newState)
        {
            state = newState;
            foreach (var fragment in added.ToList())
                Move(fragment, newState);
        }

        void Move(Fragment f, int target)
        {
            if (f.State < Fragment.Created && target >= Fragment.Created)
            {
                f.OnAttach((Android.Content.Context)activity);
                f.OnAttach((Android.App.Activity)activity);
                f.OnCreate(null);
                f.State = Fragment.Created;
            }
            if (f.State < Fragment.ActivityCreated && target >= Fragment.ActivityCreated)
            {
                f.BeforeCreateView();
                var container = Container(f.ContainerId);
                if (f.ContainerId != 0 && container == null)
                    throw new InvalidOperationException($"No view found for id 0x{f.ContainerId:x} ({Host.ResourceName("id", f.ContainerId)}) for fragment {f.GetType().Name}");
                f.View = f.OnCreateView(LayoutInflater.From(activity), container, null);
                if (f.View != null)
                {
                    if (f.View.Parent == null)
                        container?.AddView(f.View);
                    if (f.IsHidden)
                        f.View.Visibility = ViewStates.Gone;
                    f.OnViewCreated(f.View, null);
                }
                f.OnActivityCreated(null);
                f.State = Fragment.ActivityCreated;
            }
            if (f.State < Fragment.Started && target >= Fragment.Started)
            {
                f.OnStart();
                f.State = Fragment.Started;
            }
            if (f.State < Fragment.Resumed && target >= Fragment.Resumed)
            {
                f.OnResume();
                f.State = Fragment.Resumed;
            }
            f.ChildManagerIfAny?.MoveToState(Math.Min(target, f.State));
            if (f.State > Fragment.Started && target <= Fragment.Started)
            {
                f.OnPause();
                f.State = Fragment.Started;
            }
            if (f.State > Fragment.ActivityCreated && target <= Fragment.ActivityCreated)
            {
                f.OnStop();
                f.State = Fragment.ActivityCreated;
            }
            if (f.State > Fragment.Created && target <= Fragment.Created)
            {
                f.OnDestroyView();
                (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
                f.View = null;
                f.State = Fragment.Created;
            }
            if (f.State > Fragment.Initializing && target <= Fragment.Initializing)
            {
                // OnDestroy runs even for a retained instance; the real manager skips it when
                // RetainInstance is set.
                f.OnDestroy();
                f.OnDetach();
                f.State = Fragment.Initializing;
            }
        }

        // A <fragment> element of a layout: the fragment is added at once and its view stands in the layout.
        internal static View Inflated(Context context, Type type, IAttributeSet attrs)
        {
            var manager = (context as FragmentActivity)?.SupportFragmentManager
                ?? throw new InflateException("A <fragment> needs a FragmentActivity", null);
            var fragment = (Fragment)Activator.CreateInstance(type);
            var id = Attributes.ResourceId(Attributes.Get(attrs, "id") ?? "");
            // Raising the fragment to ActivityCreated at once runs OnActivityCreated during
            // inflation; the real manager only creates the view then and calls OnActivityCreated
            // when the activity starts.
            manager.Add(fragment, 0, Attributes.Get(attrs, "tag"), Fragment.ActivityCreated);
            fragment.ContainerId = id;
            // A fragment whose OnCreateView gives null fails here with a null reference; the real
            // inflater throws an error saying the fragment made no view.
            fragment.View.Id = id;
            return fragment.View;
        }

        public interface IBackStackEntry : IJavaObject
        {
            string Name { get; }
            int Id { get; }
        }
    }

    public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        static int ids;
        readonly FragmentManager manager;
        readonly List<(char op, Fragment fragment, int container, string tag)> ops = new List<(char, Fragment, int, string)>();
        readonly List<(char op, Fragment fragment, int container, string tag)> done = new List<(char, Fragment, int, string)>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public string Name { get; private set; }
        public int Id { get; private set; } = -1;
        internal bool AddedToBackStack { get; private set; }
        internal IEnumerable<Fragment> Fragments => done.Select(o => o.fragment);

        public FragmentTransaction Add(Fragment fragment, string tag) => Op('a', fragment, 0, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op('a', fragment, containerViewId, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op('a', fragment, containerViewId, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op('r', fragment, containerViewId, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op('r', fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Op('d', fragment, 0, null);
        public FragmentTransaction Show(Fragment fragment) => Op('s', fragment, 0, null);
        public FragmentTransaction Hide(Fragment fragment) => Op('h', fragment, 0, null);
        public FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; Name = name; return this; }
        /// <summary>
        /// Animations and transitions are ignored; fragments appear and go at once.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        /// <summary>
        /// Sharing is only flagged, with the view and name ignored; Do then runs each added
        /// fragment's enter transition, where the real transaction pairs views by name.
        /// </summary>
        public FragmentTransaction AddSharedElement(View sharedElement, string name) { hasSharedElements = true; return this; }
        bool hasSharedElements;

        FragmentTransaction Op(char op, Fragment fragment, int container, string tag)
        {
            ops.Add((op, fragment, container, tag));
            return this;
        }

        public int Commit() => CommitAllowingStateLoss();

        public int CommitAllowingStateLoss()
        {
            if (committed)
                throw new InvalidOperationException("commit already called");
            committed = true;
            Id = AddedToBackStack ? ++ids : -1;
            manager.Enqueue(() => manager.Commit(this));
            return Id;
        }

        /// <summary>
        /// AddToBackStack is not refused here; the real CommitNow throws for it, while here the
        /// transaction still joins the back stack.
        /// </summary>
        public void CommitNowAllowingStateLoss()
        {
            committed = true;
            manager.Commit(this);
        }

        internal void Do()
        {
            foreach (var (op, fragment, container, tag) in ops)
            {
                switch (op)
                {
                    case 'r':
                        foreach (var old in manager.InContainer(container))
                        {
                            done.Add(('d', old, old.ContainerId, old.Tag));
                            manager.Remove(old, AddedToBackStack);
                        }
                        done.Add(('a', fragment, container, tag));
                        manager.Add(fragment, container, tag);
                        break;
                    case 'a':
                        done.Add((op, fragment, container, tag));
                        manager.Add(fragment, container, tag);
                        break;
                    case 'd':
                        done.Add((op, fragment, fragment.ContainerId, fragment.Tag));
                        manager.Remove(fragment, AddedToBackStack);
                        break;
                    default:
                        done.Add((op, fragment, container, tag));
                        manager.SetHidden(fragment, op == 'h');
                        break;
                }
            }
            if (hasSharedElements)
                foreach (var fragment in done.Where(o => o.op == 'a').Select(o => o.fragment).ToList())
                    (fragment.SharedElementEnterTransition as Android.Transitions.Transition)?.Run();
        }

        internal void Undo()
        {
            for (var i = done.Count - 1; i >= 0; i--)
            {
                var (op, fragment, container, tag) = done[i];
                switch (op)
                {
                    case 'a': manager.Remove(fragment); break;
                    case 'd': manager.Add(fragment, container, tag); break;
                    default: manager.SetHidden(fragment, op != 'h'); break;
                }
            }
            done.Clear();
        }
    }
}
