/*
 * Looks up the currency rate that the repository matches to one currency type code and one date,
 * and returns it wrapped in a response.
 */
using System.Collections.Concurrent;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

public class GetCurrencyRateByDateQuery :
    IRequest<BaseCommandResponse<CurrencyRateDto>>
{
    public long CurrencyTypeCode { get; set; }
    public DateTime Date { get; set; }
}

internal sealed class GetCurrencyRateByDateQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetCurrencyRateByDateQuery, BaseCommandResponse<CurrencyRateDto>>
{
    public async Task<BaseCommandResponse<CurrencyRateDto>> Handle(GetCurrencyRateByDateQuery request,
        CancellationToken cancellationToken)
    {
        // The repository result is passed through as is. Unlike the list query, no rounding or
        // local date fields are added here, and there is no null check before wrapping.
        var entity =
           await unitOfWorkContext.GetUnitOfWork().CurrencyRateRepository.GetByCurrencyAndDateAsync(request.CurrencyTypeCode, request.Date);

        return new BaseCommandResponse<CurrencyRateDto>
        {
            Data = entity
        };
    }
}
