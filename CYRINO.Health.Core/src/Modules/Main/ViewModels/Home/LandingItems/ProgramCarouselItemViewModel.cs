/*
 * Loads the landing page's programs carousel from ProgramsCarouselModel and exposes the items, a
 * loading flag and the current position for binding. Each InitProgramsCarouselAsync call cancels
 * the previous one through the shared CancellationTokenSource, and a cancelled call skips the full
 * property refresh. TryCancelProgramsPreparing lets callers stop a pending load. On failure, the
 * model's "unable to load" item replaces the list when the commands provider is still alive.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.Models;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems
{
	public class ProgramCarouselItemViewModel : MvxNotifyPropertyChanged, IHomeLandingPageItem
	{
		protected CancellationTokenSource PrepareProgramsCts;
		private int _carouselCurrentPosition;
		private MvxObservableCollection<BaseHomeCarouselItemViewModel> _programs = new MvxObservableCollection<BaseHomeCarouselItemViewModel>();
		private bool _isProgramsLoading;

		protected ProgramsCarouselModel CarouselModel { get; }

		public ProgramCarouselItemViewModel(ProgramsCarouselModel carouselModel)
		{
			CarouselModel = carouselModel;
		}

		public async Task InitProgramsCarouselAsync(WeakReference<ICarouselItemCommandsProvider> commandsProvider)
		{
			// Cancelling first makes any earlier, still-running load stop before a new source is
			// created.
			PrepareProgramsCts?.Cancel();
			PrepareProgramsCts = new CancellationTokenSource();
			try
			{
				// The loader shows only when the list is empty, so a refresh keeps the old items
				// visible.
				IsProgramsLoading = Programs.Count == 0; //show loader only on first load
				var ct = PrepareProgramsCts.Token;
				ICarouselItemCommandsProvider targetCommandsProvider;
				if (commandsProvider.TryGetTarget(out targetCommandsProvider))
				{
					// ConfigureAwait(false) does not return to the captured context, so the
					// assignments that follow may run on a background thread.
					var programs = await CarouselModel.GetCarouselItemsAsync(targetCommandsProvider, ct, ct).ConfigureAwait(false);
					Programs = programs;
				}
				else
				{
					Logger.Error($"Unnable to get target reference from {nameof(commandsProvider)}");
				}

				// The position resets to 0 on every pass, even when the provider was gone and no
				// items were loaded.
				CarouselCurrentPosition = 0; //MVxBindableListView doesn't rebind to 0 index. So need to update mannual
				if (ct.IsCancellationRequested)
				{
					return;
				}
				// fully redraw data (we changed All, so we must redrawu all)
				RaiseAllPropertiesChanged();
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				// The fallback item needs the provider too. If the provider is gone, the previous
				// items stay in place.
				ICarouselItemCommandsProvider targetCommandsProvider;
				if (commandsProvider.TryGetTarget(out targetCommandsProvider))
				{
					Programs = CarouselModel.GetUnableToLoadItem(targetCommandsProvider);
				}

				ex.TrackException();
			}
			finally
			{
				// Runs on every outcome, including cancellation, so the loader is cleared and the
				// timed home-tab event is always ended.
				IsProgramsLoading = false;
				Analytics.TrackTimedEventEnd(AnalyticsUXRoute.HomeTabBar.Display());
			}
		}

		public virtual bool IsProgramsLoading
		{
			get { return _isProgramsLoading; }
			set { SetProperty(ref _isProgramsLoading, value); }
		}

		public MvxObservableCollection<BaseHomeCarouselItemViewModel> Programs
		{
			get { return _programs; }
			set { SetProperty(ref _programs, value); }
		}

		public int CarouselCurrentPosition
		{
			get { return _carouselCurrentPosition; }
			set { SetProperty(ref _carouselCurrentPosition, value); }
		}

		/// <returns>True if cancellation requested, False if nothing was being prepared</returns>
		public bool TryCancelProgramsPreparing()
		{
			// Clearing the field means the next load won't cancel it again, and a second call
			// returns false.
			if (PrepareProgramsCts != null)
			{
				PrepareProgramsCts.Cancel();
				PrepareProgramsCts = null;
				return true;
			}
			return false;
		}
	}
}
