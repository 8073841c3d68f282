/*
 * Maps one week-details session content to the list-item view model that shows it, choosing by
 * ContentType. Each case creates the item type for that content and attaches an open behaviour.
 * For content that can be voted on or tracked, it also adds a vote behaviour. Behaviours of the
 * week-details kind receive the status manager for the current user program, while the default
 * ones and those for program completion, runs and recipes take no arguments. Every item gets the
 * position the caller passes in, and a content type with no case raises an exception, so the
 * caller must handle every type it may meet.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails.VoteBehaviour;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Factories
{
    public class WeekDetailsTaskFactory : ITaskFactory
	{
        public BaseTaskListItemViewModel Create(IProgramStatusDataManager statusManager, Interfaces.ISessionContentModel content, int position)
        {
            // Only the votable items and the two goal-tracking items receive this prompt as their
            // dialog text.
            var tempDialogText = content.PostActionPrompt;
            // Resolved once per call, even for content types whose items do not take a messenger.
            var messenger = Mvx.Resolve<IMvxMessenger>();
			switch (content.ContentType)
			{
				// Text, Image, Html, Audio and VideoFilter use default open behaviours and set no
				// VoteBehaviour.
				case ContentType.Text:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new DefaultOpenTextBehaviour(),
						Position = position
					};
				case ContentType.Image:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new DefaultOpenImageBehaviour(),
						Position = position
					};
				case ContentType.Html:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new DefaultOpenHtmlBehaviour(),
						Position = position
					};
				// The native video player opener is resolved from the container each time a video
				// item is created.
				case ContentType.Video:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenVideoBehaviour(statusManager, Mvx.Resolve<INativeVideoPlayerOpener>()),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				case ContentType.Audio:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new DefaultOpenAudioBehaviour(),
						Position = position
					};
				// Document, Video, Workout, Exercise, Faq, WebUrl and GroupFitnessVideo pair a
				// week-details open behaviour with WeekDetailsTaskVotableBehaviour, both bound to
				// the same status manager.
				case ContentType.Document:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenDocumentBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				case ContentType.SetProgramGoal:
					return new TaskListItemSetProgramGoalViewModel(content)
					{
						OpenBehaviour = new WeekDetailsSetProgramGoalBehaviour(statusManager),
						Position = position
					};
				// The nested initializer sets IsCancelVisible on the DialogModel that the
				// constructor created rather than assigning a new one, so the constructor must
				// leave it non-null.
				case ContentType.TrackProgramGoal:
					return new TaskListItemTrackProgramGoalViewModel(messenger, tempDialogText, content)
					{
						OpenBehaviour = new WeekDetailsTrackProgramGoalBehaviour (statusManager),
						DialogModel = { IsCancelVisible = true },
						Position = position
					};
				// The week goal item alone gets a fixed title and its own vote behaviour for the
				// session group goal.
				case ContentType.TrackSessionGroupGoal:
					return new TaskListItemTrackWeekGoalViewModel(messenger, tempDialogText, content)
					{
						OpenBehaviour = new WeekDetailsTrackSessionGroupGoalBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskTrackWeakGoalVotableBehaviour(statusManager),
						Title="behavioral goal",
						DialogModel = { IsCancelVisible = true },
						Position = position
					};
				case ContentType.SetSessionGroupGoal:
					return new TaskListItemSetWeekGoalViewModel(content)
					{
						OpenBehaviour = new WeekDetailsSetSessionGroupGoalBehaviour(statusManager),
						Position = position
					};
				// The record-measurement item receives only the content, and its open behaviour is
				// given the status manager.
				case ContentType.RecordMeasurement:
					return new TaskListItemMeasaureViewModel(content)
					{
						OpenBehaviour = new WeekDetailsRecordMeasurementsBehaviour(statusManager),
						Position = position
					};
				case ContentType.Workout:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenWorkoutBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				case ContentType.Exercise:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenExerciseBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				case ContentType.Survey:
					return new TaskListItemSurveyViewModel(content)
					{
						OpenBehaviour = new WeekDetailsOpenSurveyBehaviour(statusManager),
						Position = position
					};
				case ContentType.Faq:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenFaqBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				case ContentType.WebUrl:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenWebUrlBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				case ContentType.VideoFilter:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new DefaultOpenVideoFilterBehaviour(),
						Position = position
					};
				case ContentType.GroupFitnessVideo:
					return new TaskListItemVotableViewModel(tempDialogText, content, messenger)
					{
						OpenBehaviour = new WeekDetailsOpenGroupFitnessVideoBehaviour(statusManager),
						VoteBehaviour = new WeekDetailsTaskVotableBehaviour(statusManager),
						Position = position
					};
				// An item with no content still gets a recovery item and an open behaviour, so
				// every returned item has an OpenBehaviour.
				case ContentType.NoContent:
					return new TaskListItemRecoveryViewModel(content)
					{
						OpenBehaviour = new DoNothingBehaviour(),
						Position = position
					};
				case ContentType.CompleteProgram:
					return new TaskListItemCompleteProgram(content)
					{
						OpenBehaviour = new WeakDetailsCompleteProgramBehaviour(),
						Position = position
					};
				case ContentType.Run:
					return new TaskListItemTrainingRunViewModel(content)
					{
						OpenBehaviour = new WeekDetailsOpenTrainingRunBehaviour(),
						Position = position
					};
				case ContentType.Recipe:
					return new TaskListItemRecipeViewModel(content)
					{
						OpenBehaviour = new WeakDetailsRecipeBehaviour(),
						Position = position
					};
				// The formatted text naming the unhandled type is passed to the exception, and no
				// item is returned.
				default:
					throw new ArgumentOutOfRangeException(string.Format("Wrong content type {0}", content.ContentType));
			}
        }

    }
}
