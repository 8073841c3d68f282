/*
 * A numeric Rating plus a free-text Note.
 */
namespace CYRINO.Health.Core.Services.Workout
{
    public interface IRated
    {
        int Rating { get; }
        string Note { get; }
    }
}
