/*
 * Connected workout kinds from Freeflow through Max; Freeflow is the default zero.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum ConnectedWorkoutType
    {
        Freeflow,
        Base,
        Interval,
        Peak,
        Custom,
        Relax,
        Max
    }
}
