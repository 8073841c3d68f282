namespace CYRINO.Health.Core.Models
{
    /// <summary>
    /// Base of the plain workout models that are handed between screens.
    /// </summary>
    public class SerializableModel
    {
    }
}
