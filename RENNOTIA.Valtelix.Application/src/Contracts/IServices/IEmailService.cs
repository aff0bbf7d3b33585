/*
 * Sends a MailMessage to many receivers through a given SMTP server, port and password. It also
 * keeps a waiting list that callers read, add to, and remove from by database and code.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;
using System.Net.Mail;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface IEmailService
{
    Task<BaseCommandResponse<bool>> Send(MailMessage sender, string password, IEnumerable<string> receivers, string smtpServer, int port);

    IReadOnlyCollection<WaitingEmailDto> WaitingEmails { get; }
    
    void AddToWaitingList(IEnumerable<WaitingEmailDto> emails);
    
    void RemoveFromWaitingList(string database, long code);
}
