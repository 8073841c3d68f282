/*
 * Drives AlbevanNavigationService over a Platform double that records closes and presentation
 * hints, supplies the physical screen stack from its Shown list and builds view models with
 * Activator. The service keeps a logical stack of screen types that ResetStack starts and Navigate
 * grows. The tests check that stack after pushes, closes and replaces, and check which physical
 * screen, result or hint reached the platform. The physical stack comes only from Shown, so a test
 * fills Shown to match the logical stack before a close or replace.
 */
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
    public class NavigationTests
    {
        /// <summary>
        /// Empty screen types whose only role is to tell stack entries apart; R returns a bool
        /// result.
        /// </summary>
        public class A : AlbevanViewModel { }
        public class B : AlbevanViewModel { }
        public class C : AlbevanViewModel { }
        public class R : AlbevanViewModelResult<bool> { }
        public class Profile : AlbevanViewModel { }

        /// <summary>
        /// Plays the platform: records what the app asks of MvvmCross (closes and presentation changes), reports
        /// the screens shown, and loads a view model by its type.
        /// </summary>
        class Platform : IMvxNavigationService, INavigationStackProvider, IMvxViewModelLoader
        {
            /// <summary>
            /// Kept bottom first: the Stack built from it has the last entry on top.
            /// </summary>
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();
            /// <summary>
            /// Holds the view models, results and hints passed to Close and ChangePresentation, in
            /// call order.
            /// </summary>
            public readonly List<object> Asked = new List<object>();

            public Task<Stack<IMvxViewModel>> GetCurrentPhysicalNavigationStackAsync() => Task.FromResult(new Stack<IMvxViewModel>(Shown));

            public event EventHandler<NavigateEventArgs> BeforeNavigate;
            public event EventHandler<NavigateEventArgs> AfterNavigate;
            public event EventHandler<NavigateEventArgs> BeforeClose;
            public event EventHandler<NavigateEventArgs> AfterClose;
            /// <summary>
            /// The Navigate overloads do nothing here, and the result overload returns
            /// default(TResult).
            /// </summary>
            public Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null) => Task.CompletedTask;
            public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel => Task.CompletedTask;
            public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter> => Task.CompletedTask;
            public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult> => Task.FromResult(default(TResult));
            public Task<bool> Close(IMvxViewModel viewModel) { Asked.Add(viewModel); return Task.FromResult(true); }
            public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result) { Asked.Add(result); return Task.FromResult(true); }
            public Task<bool> ChangePresentation(MvxPresentationHint hint) { Asked.Add(hint); return Task.FromResult(true); }

            /// <summary>
            /// Creates the requested type with its parameterless constructor; the parameter
            /// overload drops the parameter.
            /// </summary>
            public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState) => (IMvxViewModel)Activator.CreateInstance(request.ViewModelType);
            public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState) => LoadViewModel(request, savedState);
            public IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle savedState) => viewModel;
        }

        [Fact]
        public async Task LogicalStackFollowsNavigateAndClose()
        {
            var platform = new Platform();
            // The third argument, the loader, is null here, whereas the Replace test passes the
            // platform for it.
            var service = new AlbevanNavigationService(platform, platform, null);
            service.ResetStack(new A());
            await service.Navigate<B>();
            await service.Navigate<C>();
            // GetNavigationStack lists the top first.
            Assert.Equal(new[] { typeof(C), typeof(B), typeof(A) }, service.GetNavigationStack());

            // A second push of the screen on top (a double tap) is refused.
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.Navigate<C>());

            // Closing B unwinds to A: the physical screen closed is the one just above A.
            var a = new A();
            var b = new B();
            // The physical screens mirror the logical stack, with C on top.
            platform.Shown.AddRange(new IMvxViewModel[] { a, b, new C() });
            await service.Close(typeof(B));
            Assert.Equal(new[] { typeof(A) }, service.GetNavigationStack());
            // Only one close reaches the platform, and it is for the B instance from Shown.
            Assert.Same(b, platform.Asked.Single());
        }

        [Fact]
        public async Task ResultScreenClosesOnlyFromTheTop()
        {
            var platform = new Platform();
            var service = new AlbevanNavigationService(platform, platform, null);
            service.ResetStack(new A());
            // R is not on the stack yet, so closing it with a result throws.
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.Close(new R(), true));

            await service.Navigate<R, AlbevanViewModelParameter, bool>(new AlbevanViewModelParameter());
            Assert.True(await service.Close(new R(), true));
            // The result true is what reaches the platform's Close, and R leaves the stack.
            Assert.Equal(new object[] { true }, platform.Asked);
            Assert.Equal(new[] { typeof(A) }, service.GetNavigationStack());
        }

        [Fact]
        public async Task ReplaceSwapsInTheNewScreen_OrClosesTheScreensAboveItWhenItIsBelow()
        {
            // Creating a goal rests on Replace. A > B > C: the screen above A is swapped for a new Profile.
            var platform = new Platform();
            // The platform also acts as the loader, which builds the Profile placed in the hint.
            var service = new AlbevanNavigationService(platform, platform, platform);
            service.ResetStack(new A());
            await service.Navigate<B>();
            await service.Navigate<C>();
            var b = new B();
            platform.Shown.AddRange(new IMvxViewModel[] { new A(), b, new C() });
            await service.Replace<B, Profile>();
            // The replace sends exactly one request, a ReplacePresentationHint aimed at the
            // physical B.
            var hint = Assert.IsType<ReplacePresentationHint>(platform.Asked.Single());
            Assert.Same(b, hint.ViewModelToReplace);
            Assert.IsType<Profile>(hint.ViewModelRequest.ViewModelInstance);
            // B and C both leave the logical stack, leaving Profile on A.
            Assert.Equal(new[] { typeof(Profile), typeof(A) }, service.GetNavigationStack());

            // A > Profile > B > C: Profile stays, the screen just above it is closed.
            platform = new Platform();
            service = new AlbevanNavigationService(platform, platform, platform);
            service.ResetStack(new A());
            await service.Navigate<Profile>();
            await service.Navigate<B>();
            await service.Navigate<C>();
            b = new B();
            platform.Shown.AddRange(new IMvxViewModel[] { new A(), new Profile(), b, new C() });
            await service.Replace<B, Profile>();
            // Profile is already below B, so the only request is a close of the physical B, and
            // the stack falls back to Profile over A.
            Assert.Same(b, platform.Asked.Single());
            Assert.Equal(new[] { typeof(Profile), typeof(A) }, service.GetNavigationStack());
        }
    }
}
