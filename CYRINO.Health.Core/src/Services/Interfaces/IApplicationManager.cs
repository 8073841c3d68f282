/*
 * Checks for and launches other installed apps by package name. It also opens store pages: two
 * fixed ones, or a search with a filter.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IApplicationManager
    {
        bool CheckIfApplicationExist(string packageName);
        void OpenApplication(string packageName, string appID = null);
        void OpenHealthAppOnStore();
        void OpenFitnessAppOnStore();
        void OpenMarketWithFilter(string filter);
    }
}
