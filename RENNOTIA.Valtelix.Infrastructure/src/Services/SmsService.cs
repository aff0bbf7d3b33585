/*
 * Sends SMS messages to a configured HTTP endpoint and keeps a process-wide waiting list of
 * pending SMS records. The list is static, so every SmsService instance reads and changes the same
 * entries.
 */
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Models;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Services;
public class SmsService(IConfiguration configuration) : ISmsService
{
    private IConfiguration _configuration = configuration;
    /// <summary>
    /// Read on each access; GetRequiredSection throws when Configuration:SMSAddress is missing.
    /// </summary>
    private string? SMSAddress => _configuration.GetSection("Configuration").GetRequiredSection("SMSAddress").Value;
    private static List<WaitingSmsDto> waitingSmses = [];
    public IReadOnlyCollection<WaitingSmsDto> WaitingSmses => waitingSmses;

    public async Task<SmsServiceResultModel> Send(string signature, string message, IEnumerable<string> mobileNo)
    {
        var request = new { msg = message, to = mobileNo };

        // The signature, prefixed with "apikey:", is passed as the key for basic authentication;
        // the text goes under msg and the numbers under to.
        return await TeamTools.ExecuteWebApiAsync<SmsServiceResultModel>(SMSAddress, request, authType: "basic",
            authKey: "apikey:" + signature);
    }

    public void AddToWaitingList(IEnumerable<WaitingSmsDto> smses)
    {
        foreach (var sms in smses)
            if (!waitingSmses.Exists(x => x.Code == sms.Code && x.DatabaseName == sms.DatabaseName))
                waitingSmses.Add(sms);
    }

    public void RemoveFromWaitingList(string database, long code)
    {
        var item = waitingSmses.Find(x => x.DatabaseName == database && x.Code == code);
        waitingSmses.Remove(item!);
    }
}
