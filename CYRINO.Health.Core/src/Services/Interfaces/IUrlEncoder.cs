/*
 * Encodes a URL; both input and output are strings.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IUrlEncoder
    {
        string Encode(string url);
    }
}
