/*
 * Holds one workout's details as a flat record. The stored-workout constructor copies dates, notes
 * and rating, marks the workout completed, not started and not custom, and leaves Type and
 * WorkoutId unset.
 */
using System;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class Detail
	{
		public Detail()
		{
		}

		public Detail(DBBaseWorkout workout)
		{
			IsCustom = false;
			DateCreated = workout.DateCreated;
			DateStarted = workout.DateStarted;
			DateEnded = workout.DateEnded;
			IsStarted = false;
			Completed = true;
			Comments = workout.WorkoutNotes;
			Rating = (int)workout.WorkoutRating;
		}

		public string Type { get; set; }
		public int WorkoutId { get; set; }
		public bool IsCustom { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime DateStarted { get; set; }
		public DateTime DateEnded { get; set; }
		public bool IsStarted { get; set; }
		public bool Completed { get; set; }
		public string Comments { get; set; }
		public int Rating { get; set; }
	}
}
