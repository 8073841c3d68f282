/*
 * Shows one goal on the home screen as a row the user marks done or not done for today and can
 * then swipe away. The constructor reads today's tracked state from the goal model. Setting
 * IsTodayGoalTrackAchived updates the background colour, placeholder message and swipe permission,
 * and notifies the two selected-mark flags. The accept and decline commands set that state and
 * report the item to the listener. UndoTrackState clears the state, and RemoveSelf asks the
 * listener to drop the row.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
	using System;
	using System.Runtime;
	using System.Windows.Input;

	using CYRINO.Health.Core.Commands;
	using CYRINO.Health.Core.Extensions;
	using CYRINO.Health.Core.Modules.Goals.Models;
	using CYRINO.Health.Core.Resources;

	using MvvmCross.Platform.Platform;

	public class HomeTrackGoalItemViewModel : MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged, IGoalTrackResult, ISwipeToRemoveItem
	{
		public IUserGoalModel Model { get; }

		public XStyle TitleStyle { get; } =
			new XStyle
			{
				Font = FontType.System_Regular,
				Size = 12,
				Text = AppRes.ColorGuide.Green,
				Text_Pressed = AppRes.ColorGuide.Green,
				Text_Disabled = AppRes.ColorGuide.Green,
				Text_Focused = AppRes.ColorGuide.Green
			};

		public XStyle DescriptionStyle { get; } =
			new XStyle
			{
				Font = FontType.System_Regular,
				Size = 17,
				Text = AppRes.ColorGuide.Gray4,
				Text_Pressed = AppRes.ColorGuide.Gray4,
				Text_Disabled = AppRes.ColorGuide.Gray4,
				Text_Focused = AppRes.ColorGuide.Gray4
			};

		public XStyle DismissPlaceholderTextStyle { get; } =
			new XStyle
			{
				Font = FontType.System_Regular,
				Size = 17,
				Text = AppRes.ColorGuide.Gray5,
				Text_Pressed = AppRes.ColorGuide.Gray5,
				Text_Disabled = AppRes.ColorGuide.Gray5,
				Text_Focused = AppRes.ColorGuide.Gray5
			};

		/// <summary>
		/// Resolved once from the weak reference in the constructor and held directly afterward; if
		/// the reference has no live target, the field stays unset.
		/// </summary>
		private readonly ITrackGoalListener _trackListener;

		public HomeTrackGoalItemViewModel(IUserGoalModel model, int indexNumber, WeakReference<ITrackGoalListener> trackListener)
		{
			Model = model;
			if(trackListener.TryGetTarget(out var listener))
			{
				_trackListener = listener;
			}

			// Null when today is untracked, otherwise the stored completion result; going through
			// the setter sets colour, placeholder and dismiss flag from the start.
			IsTodayGoalTrackAchived = GetTodayGoalTrackState(model);
			// For example, indexNumber 2 gives "Goal #2".
			Title = $"Goal #{indexNumber}";
			Description = model.Text;
		}

		private ICommand _trackGoalAcceptCommand;
		private ICommand _trackGoalDeclineCommand;
		/// <summary>
		/// Three states: null means untracked, true means completed, false means declined.
		/// </summary>
		private bool? _isTodayGoalTrackAchived;
		private XColor _backgroundColor;
		private string _dismissPlaceholderText;
		private bool _isSwypeAllowed;
		private bool _isCompletedSelected;
		private bool _isDeclinedSelected;

		public bool? IsTodayGoalTrackAchived
		{
			get => _isTodayGoalTrackAchived;
			private set
			{
				SetProperty(ref _isTodayGoalTrackAchived, value);

				if(_isTodayGoalTrackAchived.HasValue)
				{
					// The background and placeholder message depend on which outcome was recorded,
					// and a recorded outcome enables swiping.
					BackgroundColor = _isTodayGoalTrackAchived.Value ? AppRes.ColorGuide.CompleteBg : AppRes.ColorGuide.IncompleteBg;
					DismissPlaceholderText = UserGoalTrackingModel.GetGoalMessage(_isTodayGoalTrackAchived.Value);
					IsDismissAllowed = true;
				}
				else
				{
					BackgroundColor = AppRes.ColorGuide.White;
					DismissPlaceholderText = string.Empty;
					IsDismissAllowed = false;
				}

				// The selected-mark flags are computed from the backing field and get no
				// notification from SetProperty, so they are raised here.
				NotifySelectedMarksPropertyChanged();
			}
		}

		/// <summary>
		/// Fire-and-forget: awaiting a one-millisecond delay posts both notifications after the
		/// calling setter has returned.
		/// </summary>
		private async void NotifySelectedMarksPropertyChanged()
		{
			await System.Threading.Tasks.Task.Delay(1);
			RaisePropertyChanged(() => IsCompletedSelected);
			RaisePropertyChanged(() => IsDeclinedSelected);
		}

		public string DismissPlaceholderText
		{
			get => _dismissPlaceholderText;
			set => SetProperty(ref _dismissPlaceholderText, value);
		}

		/// <summary>
		/// A null state makes both flags false; a set state makes exactly one of them true.
		/// </summary>
		public bool IsCompletedSelected => _isTodayGoalTrackAchived == true;
		public bool IsDeclinedSelected => _isTodayGoalTrackAchived == false;

		#region IGoalTrackResult implementation

		public string Title { get; set; }
		public string Description { get; set; }

		private static bool? GetTodayGoalTrackState(IUserGoalModel goalModel)
		{
			if(!goalModel.IsTodayTracked) return null;
			return goalModel.TodayTrackHistory.Completed;
		}

		public ICommand TrackGoalAcceptCommand =>
			_trackGoalAcceptCommand = _trackGoalAcceptCommand ?? new AlbevanCommand(() =>
				{
					// A repeated tap on the mark already chosen is ignored, so neither analytics
					// nor the listener fire twice.
					if(IsCompletedSelected) return;

					TrackTodayGoal(true);
				}
			);

		public ICommand TrackGoalDeclineCommand =>
			_trackGoalDeclineCommand = _trackGoalDeclineCommand ?? new AlbevanCommand(() =>
				{
					if(IsDeclinedSelected) return;

					TrackTodayGoal(false);
				}
			);

		/// <summary>
		/// The analytics event is sent first, then the state and its visuals change, then the
		/// listener receives this item with the new state already applied.
		/// </summary>
		private void TrackTodayGoal(bool result)
		{
			AnalyticsEx.TrackAction(result ? "Track Goal Yes" : "Track Goal No", "Home");

			IsTodayGoalTrackAchived = result;
			_trackListener.OnGoalTrackSelected(this);
		}

		public XColor BackgroundColor
		{
			get => _backgroundColor;
			set
			{
				SetProperty(ref _backgroundColor, value);
				// BackgroundStyle builds a new style from BackgroundColor on each read, so it has
				// to be re-raised whenever the colour changes.
				RaisePropertyChanged(() => BackgroundStyle);
			}
		}

		public void UndoTrackState()
		{
			// Returns the row to untracked: white background, empty placeholder, swiping disabled.
			IsTodayGoalTrackAchived = null;
		}

		public void RemoveSelf()
		{
			_trackListener.OnSwypeToRemove(this);
		}

		/// <summary>
		/// True only while a track result is set.
		/// </summary>
		public bool IsDismissAllowed
		{
			get => _isSwypeAllowed;
			private set => SetProperty(ref _isSwypeAllowed, value);
		}

		#endregion

		/// <summary>
		/// A new instance on every read, reflecting the current BackgroundColor.
		/// </summary>
		public XStyle BackgroundStyle
			=> new XStyle
			{
				BorderWidth = 1,
				BorderColor = AppRes.ColorGuide.Gray10,
				BorderColor_Pressed = AppRes.ColorGuide.Gray10,
				BorderColor_Focused = AppRes.ColorGuide.Gray10,
				Background = BackgroundColor
			};
	}
}
