/*
 * Declares a delegate for events that carry SpeakQueryEventArgs, in the usual sender-and-args
 * shape.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public delegate void SpeakQueryEventHandler(object sender, SpeakQueryEventArgs e);
}
