/*
 * Filter option with a settable Id and Count, and a read-only type and names.
 */
namespace CYRINO.Health.Core.ViewModels.Interfaces
{
    public interface IFilterParameter
    {
        int Id { get; set; }

        int FilterType { get; }

        string Name { get; }

        string SelectedName { get; }

        int Count { get; set; }
    }
}
