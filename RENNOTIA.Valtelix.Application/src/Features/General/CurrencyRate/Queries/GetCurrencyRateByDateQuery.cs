/*
 * Looks up the rate of one currency for a given date. It passes CurrencyTypeCode and Date to the
 * currency rate repository and returns whatever comes back as Data, with no check or reshaping in
 * between.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

public class GetCurrencyRateByDateQuery : IRequest<BaseCommandResponse<CurrencyRateDto>>
{
    public long CurrencyTypeCode { get; set; }

    public DateTime Date { get; set; }
}

internal sealed class GetCurrencyRateByDateQueryHandler : IRequestHandler<GetCurrencyRateByDateQuery,
    BaseCommandResponse<CurrencyRateDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCurrencyRateByDateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CurrencyRateDto>> Handle(GetCurrencyRateByDateQuery request,
        CancellationToken cancellationToken)
    {
        // How Date is matched against stored rates is decided by the repository. Unlike the paged
        // list handler, this one applies no rounding and fills no local date or time fields.
        CurrencyRateDto currencyRate =
            await _unitOfWorkContext.GetUnitOfWork().CurrencyRateRepository.GetByCurrencyAndDateAsync(
                request.CurrencyTypeCode, request.Date);

        return new BaseCommandResponse<CurrencyRateDto>()
        {
            Data = currencyRate,
        };
    }
}
