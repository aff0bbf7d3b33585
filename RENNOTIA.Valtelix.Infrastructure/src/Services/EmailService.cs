/*
 * Sends mail through TeamTools and keeps a process-wide waiting list of emails keyed by code and
 * database name. The list is static, so every scoped EmailService instance sees the same entries,
 * and every read or write takes the same lock.
 */
using System.Net.Mail;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

internal sealed class EmailService : IEmailService
{
    public IReadOnlyCollection<WaitingEmailDto> WaitingEmails
    {
        get
        {
            lock (waitingEmailsLock)
            {
                // Returns a copy taken under the lock, so callers can enumerate it while other
                // requests add or remove entries.
                return new List<WaitingEmailDto>(waitingEmails);
            }
        }
    }

    private static readonly List<WaitingEmailDto> waitingEmails = new List<WaitingEmailDto>();

    private static readonly object waitingEmailsLock = new object();

    /// <summary>
    /// Any exception from sending becomes Data false plus the exception message, so callers check
    /// Data instead of catching.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Send(MailMessage sender, string password, IEnumerable<string> receivers, string smtpServer, int port)
    {
        try
        {
            await TeamTools.SendEmailAsync(sender, password, receivers, smtpServer, port);
            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }
        catch(Exception e)
        {
            return new BaseCommandResponse<bool>
            {
                Data = false,
                Message = e.Message
            };
        }
    }

    public void AddToWaitingList(IEnumerable<WaitingEmailDto> emails)
    {
        lock (waitingEmailsLock)
        {
            foreach (var item in emails)
            {
                // An email is a duplicate when both Code and DatabaseName match. Each item is
                // added before the next one is checked, so duplicates within the same batch are
                // dropped too.
                var alreadyExists = waitingEmails.Exists(x => x.Code == item.Code && x.DatabaseName == item.DatabaseName);
                if (alreadyExists == false)
                {
                    waitingEmails.Add(item);
                }
            }
        }
    }

    public void RemoveFromWaitingList(string database, long code)
    {
        lock (waitingEmailsLock)
        {
            var email = waitingEmails.Find(x => x.DatabaseName == database && x.Code == code);
            waitingEmails.Remove(email);
        }
    }
}
