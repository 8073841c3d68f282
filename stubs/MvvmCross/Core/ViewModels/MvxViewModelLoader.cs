// Stands in for MvvmCross.Core.ViewModels.MvxViewModelLoader. A view model is built through IoC
// (constructor injection; an interface or abstract type resolves to what is registered for it), then:
// Prepare(param) when there is a parameter, ReloadState(saved state) when there is one, Start,
// Prepare(), and Initialize, which runs on as InitializeTask; its failures are traced.
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
            {
                return instanceRequest.ViewModelInstance;
            }

            return ReloadViewModel(Construct(request.ViewModelType), request, savedState);
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
            {
                return instanceRequest.ViewModelInstance;
            }

            var viewModel = Construct(request.ViewModelType);
            if (!(viewModel is IMvxViewModel<TParameter> withParameter))
            {
                throw new MvxException($"{viewModel.GetType().Name} takes no parameter of type {typeof(TParameter).Name}");
            }

            // Prepare(param) runs here before ReloadState, Start and Prepare(). MvvmCross's loader
            // calls it after Start and Prepare().
            withParameter.Prepare(param);
            return ReloadViewModel(viewModel, request, savedState);
        }

        /// <summary>
        /// The request is not read here. MvvmCross's loader passes the request's parameter values
        /// to the view model's Init methods before ReloadState, and no Init is called in this stub.
        /// </summary>
        public IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (savedState != null)
            {
                viewModel.ReloadState(savedState);
            }

            viewModel.Start();
            viewModel.Prepare();
            viewModel.InitializeTask = RunInitialize(viewModel);
            return viewModel;
        }

        private static IMvxViewModel Construct(Type viewModelType)
        {
            if (viewModelType == null)
            {
                throw new MvxException("The request names no view model type");
            }

            try
            {
                var viewModel = viewModelType.IsInterface || viewModelType.IsAbstract
                    ? Mvx.Resolve(viewModelType)
                    : Mvx.IocConstruct(viewModelType);
                return (IMvxViewModel)viewModel;
            }
            catch (Exception exception) when (!(exception is MvxException))
            {
                throw new MvxException($"Failed to construct view model {viewModelType.Name}: {exception.Message}", exception);
            }
        }

        private static Task RunInitialize(IMvxViewModel viewModel)
        {
            Task initialize;
            try
            {
                initialize = viewModel.Initialize() ?? Task.CompletedTask;
            }
            catch (Exception exception)
            {
                initialize = Task.FromException(exception);
            }

            initialize.ContinueWith(
                task => MvxTrace.TaggedTrace(MvxTraceLevel.Error, "MvxViewModelLoader", "{0}.Initialize failed: {1}", viewModel.GetType().Name, task.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
            return initialize;
        }
    }
}
