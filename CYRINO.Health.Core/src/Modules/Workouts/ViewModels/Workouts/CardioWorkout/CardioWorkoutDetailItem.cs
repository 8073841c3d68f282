/*
 * A named detail row that carries a value of any type in Context, along with an Italics display
 * flag.
 */
namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioWorkoutDetailItem<T>
    {
        public CardioWorkoutDetailItem()
        {
        }

        public string Name { get; set; }

        public T Context { get; set; }

        public bool Italics { get; set; }
    }

}
