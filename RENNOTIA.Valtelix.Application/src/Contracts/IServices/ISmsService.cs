/*
 * Sends one message under a signature to many mobile numbers. It also keeps a read-only waiting
 * list that callers add to and remove from by database and code.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface ISmsService
{
    Task<SmsServiceResultModel> Send(string signature, string message, IEnumerable<string> mobileNo);

    
    IReadOnlyCollection<WaitingSmsDto> WaitingSmses { get; }
    
    void AddToWaitingList(IEnumerable<WaitingSmsDto> smses);
    
    void RemoveFromWaitingList(string database, long code);
}
