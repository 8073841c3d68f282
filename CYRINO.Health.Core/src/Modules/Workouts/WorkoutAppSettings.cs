using System;

namespace CYRINO.Health.Core.Modules.Workouts
{
	/// <summary>
	/// Builds the service addresses; the {0} placeholder is the party id and {1} is the result key
	/// or workout id.
	/// </summary>
	public static class WorkoutAppSettings
	{
		#region URL method

		/// <summary>
		/// URL action download/upload list workout results
		/// </summary>
		public const string WorkoutHistoryurl = "/parties/{0}/workouts/history";
		/// <summary>
		/// The comments endpoint for a single history result, used with PUT to update it.
		/// </summary>
		public const string WorkoutHistoryUpdateurl = "/parties/{0}/workouts/history/{1}/comments";
		public const string WorkoutResultUrl = "/parties/{0}/workouts/history/{1}"; 

		/// <summary>
		/// url on exec completed workout on valrerix system
		/// </summary>
		public const string CompletedWorkoutValrerix = "/valrerix/api/parties/{0}/workouts/{1}/complete";

		#endregion

		#region Method "GET"

		/// <summary>
		/// Gets the URL of the workout.
		/// </summary>
		/// <param name="workoutId">The identifier.</param>
		/// <returns></returns>
		public static string GetWorkoutUrl(int workoutId)
		{
			return string.Format("{0}/workouts/{1}", AppSettings.BaseTrainingUrlAzure, workoutId);
		}

		/// <summary>
		/// Gets the URL of all workouts.
		/// </summary>
		/// <returns></returns>
		public static string GetWorkoutsUrl()
		{
			return string.Format("{0}/workouts?all=true", AppSettings.BaseTrainingUrlAzure);
		}

		/// <summary>
		/// Gets zoned workouts url.
		/// </summary>
		/// <returns></returns>
		public static string GetZonedWorkoutsUrl()
		{
			return string.Format("{0}/myplan/ss/workout-types?expand=true&format=json", AppSettings.MobileAzureApiUrl);
		}

		/// <summary>
		/// Gets the URL of zone workout with specific id.
		/// </summary>
		/// <param name="zoneWorkoutId">The identifier.</param>
		/// <returns></returns>
		public static string GetZoneWorkoutDetailsUrl(int zoneWorkoutId)
		{
			return string.Format("{0}/myplan/ss/workout-types/{1}/workouts?format=json", AppSettings.MobileAzureApiUrl, zoneWorkoutId);
		}

		/// <summary>
		/// Gets the URL for exercise with specific id.
		/// </summary>
		/// <param name="exerciseId">The exercise identifier.</param>
		/// <returns></returns>
		public static string GetExerciseUrl(int exerciseId)
		{
			return string.Format("{0}/exercises/{1}", AppSettings.BaseTrainingUrlAzure, exerciseId);
		}


		/// <summary>
		/// Gets the URL for all exercises.
		/// </summary>
		/// <returns></returns>
		public static string GetAllExercisesUrl()
		{
			return string.Format("{0}/exercises", AppSettings.BaseTrainingUrlAzure);
		}

		/// <summary>
		/// Gets the URL of the member's zone workouts for a date.
		/// </summary>
		/// <returns></returns>
		public static string GetZoneUserWorkoutsUrl(int partyId, DateTime date, string ssoid)
		{
			// The date is formatted as yyyy-MM-dd, e.g. 2 March becomes 2024-03-02 for that year;
			// the ssoid is added as it is, without escaping.
			return string.Format("{0}/myplan/ss/parties/{1}/workout-types?date={2:yyyy-MM-dd}&ssoid={3}&format=json", AppSettings.MobileAzureApiUrl, partyId, date, ssoid);
		}

		/// <summary>
		/// Gets the URL for all assessments for current member.
		/// </summary>
		/// <param name="partyId">The party identifier.</param>
		/// <param name="ssoid">The Single Sign On identifier.</param>
		/// <returns></returns>
		public static string GetAssessmentsUrl(string partyId, string ssoid)
		{
			// The query parameter is spelled ssosid here, while GetZoneUserWorkoutsUrl uses ssoid.
			return string.Format("{0}/valrerix/api/parties/{1}/assessments?ssosid={2}&format=json", AppSettings.Basevalrerixurl, partyId, ssoid);
		}

		#endregion

		#region Workout's results

		/// <summary>
		/// Метод "GET" загрузка списка Workout results пользователя.
		/// </summary>
		public static string DownloadWorkoutResultsUrl(int partyId)
		{
			// Same address as UploadWorkoutResultsUrl; the HTTP method decides whether results are
			// downloaded or uploaded.
			return AppSettings.BaseTrainingUrlAzure + string.Format(WorkoutHistoryurl, partyId);
		}

		/// <summary>
		/// Метод "GET" загрузки activity записи (обощающей информацией о тренировке). 
		/// </summary>
		public static string DownloadWorkoutActivityUrl(int partyId, string resultKey)
		{
			return AppSettings.BaseTrainingUrlAzure + string.Format(WorkoutResultUrl, partyId, resultKey);
		}

		/// <summary>
		/// Метод "POST". Выгрузка массива workout результатов либо кастомной тренировки. 
		/// </summary>
		public static string UploadWorkoutResultsUrl(int partyId)
		{
			return AppSettings.BaseTrainingUrlAzure + string.Format(WorkoutHistoryurl, partyId);
		}

		/// <summary>
		/// Метод "PUT". Обновление выполненного workout результата
		/// </summary>
		public static string UpdateWorkoutResultUrl(int partyId, string resultKey)
		{
			return AppSettings.BaseTrainingUrlAzure + string.Format(WorkoutHistoryUpdateurl, partyId, resultKey);
		}

		/// <summary>
		/// Valrerix POST create of completed workout on the valrerix system
		/// </summary>
		public static string UploadWorkoutResultValrerixUrl(int partyId, string workoutId)
		{
			return AppSettings.Basevalrerixurl + string.Format(CompletedWorkoutValrerix, partyId, workoutId);
		}
		#endregion
	}
}
