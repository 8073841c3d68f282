/*
 * View model contract with a readable and writable integer Rating.
 */
namespace CYRINO.Health.Core
{
    public interface IRatingViewModel
    {
        int Rating { get; set; }
    }
}
