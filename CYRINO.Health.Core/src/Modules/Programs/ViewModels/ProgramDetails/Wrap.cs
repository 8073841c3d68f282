namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails
{
    /// <summary>
    /// Carries a single value into an MvxBundle, which stores the public properties of the object
    /// it is given.
    /// </summary>
    public class Wrap<T>
    {
        public Wrap(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
