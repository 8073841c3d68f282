/*
 * Contract to load, save and clear stored HTTP cookies.
 */
namespace CYRINO.Health.Core
{
    public interface IHttpCookieService
    {
        void LoadHttpCookies();
        void SaveHttpCookies();
        void ClearHttpCookies();
    }
}
