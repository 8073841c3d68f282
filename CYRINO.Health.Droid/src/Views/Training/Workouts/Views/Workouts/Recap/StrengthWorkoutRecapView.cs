/*
 * Shows a recap of a strength workout: a notes section that is hidden when empty, a
 * completed-exercises label, and one StrengthExerciseRecapViewItem per exercise. All of these are
 * built in OnCreateView through Init. The history menu is always requested. Its favorite, repeat
 * and history items post the matching view-model commands, and the favorite icon follows
 * IsFavorited through a binding created together with the menu.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Strength;
using MvvmCross.Binding.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.frameRootContent, true)]
    [Register("lt.workout.droid.views.workouts.recap.StrengthWorkoutRecapView")]
	[MvxViewFor(typeof(StrengthWorkoutRecapViewModel))]
    public class StrengthWorkoutRecapView : BaseBackNavigationFragment<StrengthWorkoutRecapViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_workout_strength_recap;

        /// <summary>
        /// Unlike the cardio recap, the menu is requested for every workout.
        /// </summary>
        protected override int? MenuId
        {
            get
            {
                return Resource.Menu.history_menu;
            }
        }

        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.workoutExerciseScrollGroupId;

        IMenuItem _favoriteMenuAction;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            // Stored before the binding below, so the IsFavotired setter has an item to update.
            _favoriteMenuAction = menu.FindItem(Resource.Id.history_favorite_Menu_Action);

            if (!ViewModel.Parameter.ShowViewHistory)
                menu.FindItem(Resource.Id.history_view_Menu_Action)?.SetVisible(false);

            this.CreateBinding(this)
                .For(v => v.IsFavotired)
                .To((StrengthWorkoutRecapViewModel vm) => vm.IsFavorited)
                .Apply();
        }

        /// <summary>
        /// Binding target for IsFavorited; the setter only swaps the icon between filled and
        /// stroked.
        /// </summary>
        public bool IsFavotired
        {
            get => true; set
            {
                _favoriteMenuAction.SetIcon(value ? Resource.Drawable.ic_favorite : Resource.Drawable.ic_favorite_stroke);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.history_favorite_Menu_Action)
            {
                // Posting defers the command until after this menu callback returns.
                View.Post(() =>
                {
                    this.ViewModel.FavoriteCommand.Execute(null);
                });
                return true;
            }
            if (item.ItemId == Resource.Id.history_repeat_Menu_Action)
            {
                View.Post(() =>
                {
                    this.ViewModel.RepeatCommand.Execute(null);
                });
                return true;
            }
            if (item.ItemId == Resource.Id.history_view_Menu_Action)
            {
                View.Post(() =>
                {
                    this.ViewModel.HistoryCommand.Execute(null);
                });
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // This view has no Bind step; everything is set up once in Init.
            Init(view);

            return view;
        }

        void Init(View view)
        {
            var workoutNotesTitle = view.FindViewById<TextViewX>(Resource.Id.workoutNotestitleTextView);
            workoutNotesTitle.Text = AppRes.Strings.WorkoutNotes;

            view.FindViewById<TextViewX>(Resource.Id.completed_exercises).Text = AppRes.Strings.ExercisesCompleted;

            // An empty note hides both its title and its label.
            if (ViewModel.Notes.IsEmpty())
            {
                workoutNotesTitle.Visibility = ViewStates.Gone;
                view.FindViewById<TextViewX>(Resource.Id.workoutNoteLabel).Visibility = ViewStates.Gone;
            }

            CreateExercisesViews(view);
        }

        /// <summary>
        /// Adds one item per exercise in the view model's order, each sharing this fragment's
        /// binding context; items are appended to the container, never replaced.
        /// </summary>
        void CreateExercisesViews(View view)
        {
            LinearLayout exercisesContainer = view.FindViewById<LinearLayout>(Resource.Id.strengthExercisesContainer);
            foreach (var item in this.ViewModel.Exercises)
            {
                exercisesContainer.AddView(new StrengthExerciseRecapViewItem(this.Context, (IMvxAndroidBindingContext)this.BindingContext, item));
            }
        }

    }
}
