/*
 * A single hook for a view model to refresh its data source.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IDataSourceViewModel
    {
        void UpdateSource();
    }
}
