/*
 * IInterrupterResult holding one success flag, which is false when the parameterless constructor
 * is used.
 */
namespace CYRINO.Health.Core.Models.Dto
{
    public class BooleanInterrupterResult : IInterrupterResult
    {
        public BooleanInterrupterResult()
        {
        }

        public BooleanInterrupterResult(bool success)
        {
            Success = success;
        }

        public bool Success { get; set; }
    }
}
