namespace CYRINO.Health.Core.Resources
{
    /// <summary>
    /// Distinguishes two project kinds. GroupFitness is the zero value and so the default.
    /// </summary>
    public enum ProjectType
    {
        GroupFitness,
        Yoga,
    }
}
