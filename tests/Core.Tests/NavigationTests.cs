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
        public class A : AlbevanViewModel { }
        public class B : AlbevanViewModel { }
        public class C : AlbevanViewModel { }
        public class R : AlbevanViewModelResult<bool> { }

        /// <summary>
        /// Plays the platform: records what the app asks of MvvmCross and reports the screens shown.
        /// </summary>
        class Platform : IMvxNavigationService, INavigationStackProvider
        {
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();
            public readonly List<object> Closed = new List<object>();

            public Task<Stack<IMvxViewModel>> GetCurrentPhysicalNavigationStackAsync() => Task.FromResult(new Stack<IMvxViewModel>(Shown));

            public event EventHandler<NavigateEventArgs> BeforeNavigate;
            public event EventHandler<NavigateEventArgs> AfterNavigate;
            public event EventHandler<NavigateEventArgs> BeforeClose;
            public event EventHandler<NavigateEventArgs> AfterClose;
            public Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null) => Task.CompletedTask;
            public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel => Task.CompletedTask;
            public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter> => Task.CompletedTask;
            public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult> => Task.FromResult(default(TResult));
            public Task<bool> Close(IMvxViewModel viewModel) { Closed.Add(viewModel); return Task.FromResult(true); }
            public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result) { Closed.Add(result); return Task.FromResult(true); }
            public Task<bool> ChangePresentation(MvxPresentationHint hint) => Task.FromResult(true);
        }

        [Fact]
        public async Task LogicalStackFollowsNavigateAndClose()
        {
            var platform = new Platform();
            var service = new AlbevanNavigationService(platform, platform, null);
            service.ResetStack(new A());
            await service.Navigate<B>();
            await service.Navigate<C>();
            Assert.Equal(new[] { typeof(C), typeof(B), typeof(A) }, service.GetNavigationStack());

            // A second push of the screen on top (a double tap) is refused.
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.Navigate<C>());

            // Closing B unwinds to A: the physical screen closed is the one just above A.
            var a = new A();
            var b = new B();
            platform.Shown.AddRange(new IMvxViewModel[] { a, b, new C() });
            await service.Close(typeof(B));
            Assert.Equal(new[] { typeof(A) }, service.GetNavigationStack());
            Assert.Same(b, platform.Closed.Single());
        }

        [Fact]
        public async Task ResultScreenClosesOnlyFromTheTop()
        {
            var platform = new Platform();
            var service = new AlbevanNavigationService(platform, platform, null);
            service.ResetStack(new A());
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.Close(new R(), true));

            await service.Navigate<R, AlbevanViewModelParameter, bool>(new AlbevanViewModelParameter());
            Assert.True(await service.Close(new R(), true));
            Assert.Equal(new object[] { true }, platform.Closed);
            Assert.Equal(new[] { typeof(A) }, service.GetNavigationStack());
        }
    }
}
