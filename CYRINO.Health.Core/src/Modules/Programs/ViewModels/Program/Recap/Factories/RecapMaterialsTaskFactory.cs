/*
 * Turns one session content item into a recap list row. Create copies the content's type, name,
 * URI and model onto a new ProgramRecapTaskListItemViewModel. It then picks the behaviour that
 * opens the row, according to the content type. Faq is the only type with a recap-specific
 * behaviour, and every other handled type uses a default one.
 */
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.RecapMaterials;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.ProgramService.Dto;
using System;
using Mvx = MvvmCross.Platform.Mvx;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Factories
{
    public class RecapMaterialsTaskFactory : ITaskFactory
    {
        // ReSharper disable once FunctionComplexityOverflow
        public BaseTaskListItemViewModel Create(IProgramStatusDataManager statusManager, ISessionContentModel content, int position)
        {
            var viewModel = new ProgramRecapTaskListItemViewModel();

            viewModel.ContentType = content.ContentType;
            // TaskName and ContentName both take content.ContentName. The row's displayed name and
            // its stored content name therefore start out equal.
            viewModel.TaskName = content.ContentName;
            viewModel.ContentUri = content.ContentUri;
            viewModel.ContentName = content.ContentName;
            viewModel.Model = content;

            // Text, Html, Video, WebUrl, GroupFitnessVideo and Survey also copy the title; the
            // others keep the default title.
            switch (content.ContentType)
            {
                case ContentType.Text:
                    viewModel.OpenBehaviour = new DefaultOpenTextBehaviour();
                    viewModel.Title = content.Title;
                    break;
                case ContentType.Image:
                    viewModel.OpenBehaviour = new DefaultOpenImageBehaviour();
                    break;
                case ContentType.Html:
                    viewModel.OpenBehaviour = new DefaultOpenHtmlBehaviour();
                    viewModel.Title = content.Title;
                    break;
                case ContentType.Video:
                    // The native video player opener is resolved from the MvvmCross container each
                    // time a video row is created. Resolution throws if no implementation is
                    // registered.
                    viewModel.OpenBehaviour = new DefaultOpenVideoBehaviour(Mvx.Resolve<INativeVideoPlayerOpener>());
                    viewModel.Title = content.Title;
                    break;
                case ContentType.Audio:
                    viewModel.OpenBehaviour = new DefaultOpenAudioBehaviour();
                    break;
                case ContentType.Document:
                    viewModel.OpenBehaviour = new DefaultOpenDocumentBehaviour();
                    break;
                case ContentType.Faq:
                    // Faq is the only content type here that uses a recap-specific open behaviour
                    // instead of the default one.
                    viewModel.OpenBehaviour = new RecapOpenFaqBehaviour();
                    break;
                case ContentType.WebUrl:
                    viewModel.OpenBehaviour = new DefaultOpenWebUrlBehaviour();
                    viewModel.Title = content.Title;

                    break;
                case ContentType.Workout:
                    viewModel.OpenBehaviour = new DefaultOpenWorkoutBehaviour();
                    break;
                case ContentType.Exercise:
                    viewModel.OpenBehaviour = new DefaultOpenExerciseBehaviour();
                    break;
                case ContentType.GroupFitnessVideo:
                    viewModel.OpenBehaviour = new DefaultOpenGroupFitnessVideoBehaviour();
                    viewModel.Title = content.Title;
                    break;
                case ContentType.Survey:
                    // Survey rows open with the same behaviour as text rows.
                    viewModel.OpenBehaviour = new DefaultOpenTextBehaviour();
                    viewModel.Title = content.Title;
                    break;
                default:
                    // Any content type not listed throws, so callers must keep to these types. The
                    // recap materials manager allows only Document, Video, Faq, Workout, Exercise,
                    // WebUrl and GroupFitnessVideo, which are all handled above.
                    throw new ArgumentOutOfRangeException();

            }
            return viewModel;
        }
    }
}
