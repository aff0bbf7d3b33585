/*
 * Fetches tickets from ITalrozaService and fills in each row's unanswered count before returning
 * the same response; when Data is null, the response passes through untouched.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetValtelixTicketQueryHandler : IRequestHandler<GetValtelixTicketQuery, BaseCommandResponse<IEnumerable<ValtelixTicketDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetValtelixTicketQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<ValtelixTicketDto>>> Handle(GetValtelixTicketQuery request, CancellationToken cancellationToken)
    {
        var result = await _talrozaService.GetValtelixTicketAsync(request.FromDate);
        if (result.Data != null)
        {
            foreach (var item in result.Data)
            {
                // Derived rather than fetched: a row with CountTicket 10 and CountAnswer 7 gets
                // CountNoAnswer 3.
                item.CountNoAnswer = item.CountTicket - item.CountAnswer;
            }
        }
        return result;
    }
}
