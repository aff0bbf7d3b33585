/*
 * Gets a short link for a URL and creates an eshop.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface IGheyasService
{
    Task<string> GetShortLinkAsync(string url);
    Task<bool> CreateEshopAsync(string lockSerial, string name, string ActivityName);
}
