namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// VolumeSetting can only be written, not read, and Speak defaults its volume argument to 0.7f.
    /// </summary>
    public interface ITextToSpeechSynthesizer
    {
        float VolumeSetting { set; }

        void Speak(string text, float volume = 0.7f);
    }
}
