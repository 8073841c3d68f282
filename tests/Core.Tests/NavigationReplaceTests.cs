// Job 9 rests on Replace: the profile takes the place of the goal screens, or the screens above an open
// profile close.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.Navigation.EventArguments;
using MvvmCross.Core.ViewModels;
using Xunit;

namespace Core.Tests
{
    public class NavigationReplaceTests
    {
        public class Home : AlbevanViewModel { }
        public class Category : AlbevanViewModel { }
        public class Selection : AlbevanViewModel { }
        public class Profile : AlbevanViewModel { }

        /// <summary>
        /// Plays the platform: the screens shown, and what the app asks to close or change; loads a view model by its type.
        /// </summary>
        class Platform : IMvxNavigationService, INavigationStackProvider, IMvxViewModelLoader
        {
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();
            public readonly List<object> Asked = new List<object>();

            public Task<Stack<IMvxViewModel>> GetCurrentPhysicalNavigationStackAsync() => Task.FromResult(new Stack<IMvxViewModel>(Shown));

            public event EventHandler<NavigateEventArgs> BeforeNavigate;
            public event EventHandler<NavigateEventArgs> AfterNavigate;
            public event EventHandler<NavigateEventArgs> BeforeClose;
            public event EventHandler<NavigateEventArgs> AfterClose;
            public Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null) => Task.CompletedTask;
            public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel => Task.CompletedTask;
            public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter> => Task.CompletedTask;
            public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult> => Task.FromResult(default(TResult));
            public Task<bool> Close(IMvxViewModel viewModel) { Asked.Add(viewModel); return Task.FromResult(true); }
            public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result) => Task.FromResult(true);
            public Task<bool> ChangePresentation(MvxPresentationHint hint) { Asked.Add(hint); return Task.FromResult(true); }

            public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState) => (IMvxViewModel)Activator.CreateInstance(request.ViewModelType);
            public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState) => LoadViewModel(request, savedState);
            public IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle savedState) => viewModel;
        }

        [Fact]
        public async Task ReplaceSwapsInTheNewScreen_OrClosesTheScreensAboveItWhenItIsBelow()
        {
            // Home > Category > Selection: the screen above Home is swapped for a new Profile.
            var platform = new Platform();
            var service = new AlbevanNavigationService(platform, platform, platform);
            service.ResetStack(new Home());
            await service.Navigate<Category>();
            await service.Navigate<Selection>();
            var category = new Category();
            platform.Shown.AddRange(new IMvxViewModel[] { new Home(), category, new Selection() });
            await service.Replace<Category, Profile>();
            var hint = Assert.IsType<ReplacePresentationHint>(platform.Asked.Single());
            Assert.Same(category, hint.ViewModelToReplace);
            Assert.IsType<Profile>(hint.ViewModelRequest.ViewModelInstance);
            Assert.Equal(new[] { typeof(Profile), typeof(Home) }, service.GetNavigationStack());

            // Home > Profile > Category > Selection: Profile stays, the screen just above it is closed.
            platform = new Platform();
            service = new AlbevanNavigationService(platform, platform, platform);
            service.ResetStack(new Home());
            await service.Navigate<Profile>();
            await service.Navigate<Category>();
            await service.Navigate<Selection>();
            category = new Category();
            platform.Shown.AddRange(new IMvxViewModel[] { new Home(), new Profile(), category, new Selection() });
            await service.Replace<Category, Profile>();
            Assert.Same(category, platform.Asked.Single());
            Assert.Equal(new[] { typeof(Profile), typeof(Home) }, service.GetNavigationStack());
        }
    }
}
