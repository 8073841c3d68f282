/*
 * Extends IContactService with a coach call and a coach email. Phone and subject are optional and
 * default to null.
 */
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface ICoachCommunicationService : IContactService
    {
        Task MakeCoachCallAsync(string phone = null);
        Task SendCoachEmailAsync(string subject = null);
    }
}
