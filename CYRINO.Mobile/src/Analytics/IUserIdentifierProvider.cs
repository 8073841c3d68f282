/*
 * Supplies the current IUserIdentifier to analytics services on request.
 */
namespace CYRINO.Mobile.Analytics {
    public interface IUserIdentifierProvider {

        IUserIdentifier GetIdentifier();
    }
}
