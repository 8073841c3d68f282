/*
 * Checks WorkoutStartedService against a strength workout left in progress. The service finds the
 * workout through the data manager registered in the MvvmCross container and offers a Yes/No
 * prompt to continue it. Its parameters reopen the same workout, and cancelling clears both the
 * service state and the stored session.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using MvvmCross.Platform;
using Xunit;

namespace Core.Workouts.Tests
{
    public class TrainingHomeTests
    {
        [Fact]
        public void AnUnfinishedStrengthWorkout_IsOfferedToContinue_AndDecliningCancelsIt()
        {
            using var data = new TrainingData();
            // Registered before the service is built, since the service takes no constructor
            // arguments and has no other way to get this manager here.
            Mvx.RegisterSingleton<IWorkoutDataManager>(data.Manager);
            var started = data.Manager.StartWorkout(3);

            var service = new WorkoutStartedService();
            Assert.Equal(WorkoutType.Strength, service.WorkoutType);
            Assert.Equal(started.Key, service.WorkoutKey);
            var prompt = service.GetContinueConfirmationAlert();
            Assert.Equal("Yes No", $"{prompt.OkButton} {prompt.CancelButton}");
            Assert.Equal(3, ((StrengthWorkoutTrackingExercisesViewModel.Parameters)service.CreateParameters()).WorkoutID);

            service.CancelCurrentWorkout();
            // Re-initialising after the cancel shows that no incomplete workout is found any more.
            service.InitializeServiceWithIncompleteWorkout();
            Assert.Equal(WorkoutType.None, service.WorkoutType);
            Assert.False(data.Manager.IsWorkoutStarted(3));
        }
    }
}
