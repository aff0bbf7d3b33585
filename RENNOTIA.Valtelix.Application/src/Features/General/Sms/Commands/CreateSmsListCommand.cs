/*
 * Request carrying a batch of SMS entries, which the handler sends one by one as separate
 * CreateSmsCommand requests.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;

public class CreateSmsListCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Only each entry's Message and MobileNo are copied into the per-message command.
    /// </summary>
    public IEnumerable<SmsParamDto>? List { get; set; }
}
