/*
 * Calls two endpoints of the cloud API whose base address is Configuration:ApiAddress: one
 * shortens a URL, and one creates an online shop for a lock serial. Each call builds a fresh token
 * from a new GUID and the current time through CodeStringDotNet. It then posts an anonymous object
 * through TeamTools.ExecuteWebApiAsync.
 */
using Microsoft.Extensions.Options;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

internal class ValtelixService : IGheyasService
{
    private readonly ITokenHelper _tokenHelper;
    private readonly IOptions<ConfigModel> _config;

    public ValtelixService(ITokenHelper tokenHelper, IOptions<ConfigModel> config)
    {
        _tokenHelper = tokenHelper;
        _config = config;
    }
    public async Task<string> GetShortLinkAsync(string url)
    {
        var token = (Guid.NewGuid().ToString() + DateTime.Now.GetFullTime()).CodeStringDotNet();

        string uri = GetShortLink;
        // The anonymous object's property names become the payload's field names, and c always
        // carries the literal "c".
        var json = new
        {
            c = "c",
            url = url,
            token
        };
        return await TeamTools.ExecuteWebApiAsync<string>(uri, json);
    }

    private string GetShortLink => $"{_config.Value.ApiAddress}" + "/GetShortLink";

    public async Task<bool> CreateEshopAsync(string lockSerial, string name, string ActivityName)
    {
        var token = (Guid.NewGuid().ToString() + DateTime.Now.GetFullTime()).CodeStringDotNet();

        var path = CreateEshop;
        var json = new
        {
            lockSerial,
            name,
            ActivityName,
            token
        };
        return await TeamTools.ExecuteWebApiAsync<bool>(path, json);
    }

    private string CreateEshop => $"{_config.Value.ApiAddress}"+ "/CreateEShop";
}
