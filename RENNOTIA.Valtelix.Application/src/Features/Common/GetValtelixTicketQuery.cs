/*
 * Query for tickets, carrying a start date; FromDate is DateTime.MinValue if unset.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetValtelixTicketQuery : IRequest<BaseCommandResponse<IEnumerable<ValtelixTicketDto>>>
{
    public DateTime FromDate { get; set; }
}
