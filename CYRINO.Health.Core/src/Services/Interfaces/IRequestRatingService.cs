/*
 * Asks for an app review prompt. It returns nothing, so callers cannot tell whether a prompt
 * appeared.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IRequestRatingService
    {
        void TryShowRequestReview();
    }
}
