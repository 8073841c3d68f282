/*
 * Exposes the last touch position as integer X and Y values.
 */
namespace CYRINO.Health.Droid.CustomUI
{
    public interface ILastTouchCoordinates
    {
        int LastTouchX { get; }
        int LastTouchY { get; }
    }
}
