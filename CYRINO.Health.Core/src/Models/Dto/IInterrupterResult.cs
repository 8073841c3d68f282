/*
 * Marks a result object that carries a settable success flag.
 */
namespace CYRINO.Health.Core.Models.Dto
{
    public interface IInterrupterResult
    {
        bool Success { get; set; }
    }
}
