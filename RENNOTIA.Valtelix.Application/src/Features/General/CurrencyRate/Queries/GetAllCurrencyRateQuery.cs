/*
 * Serves one page of currency rates. The handler passes the request's Filter, Sort and PageNo
 * unchanged to the currency rate repository of the current unit of work. It then adjusts each
 * returned row in place before wrapping the set in a response. The rounding step reads the
 * logged-in user's base currency decimal count, so the token helper's login info must be filled
 * before this query runs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

public class GetAllCurrencyRateQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CurrencyRateDto>>>
{
}

internal sealed class GetAllCurrencyRateQueryHandler
    : IRequestHandler<GetAllCurrencyRateQuery, BaseCommandResponse<ResultSet<CurrencyRateDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllCurrencyRateQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<CurrencyRateDto>>> Handle(GetAllCurrencyRateQuery request,
        CancellationToken cancellationToken)
    {
        // The request's paging and filter values are used exactly as received, with no defaults
        // applied here.
        ResultSet<CurrencyRateDto> currencyRateList =
            await _unitOfWorkContext.GetUnitOfWork().CurrencyRateRepository.GetAllAsync(request.Filter, request.Sort,
                request.PageNo);

        foreach (CurrencyRateDto currencyRate in currencyRateList.Result)
        {
            // FromDate itself is kept, and the local date and time fields are derived from that
            // same value.
            currencyRate.FromDateLocal = currencyRate.FromDate.GetSystemDate();
            currencyRate.FromTime = currencyRate.FromDate.GetFullTime();
            // Rates are rounded to the base currency's precision. For example, with a decimal
            // count of 2, a rate of 3.14159 becomes 3.14.
            currencyRate.Rate = Math.Round(currencyRate.Rate, _tokenHelper.LoginInfo.BaseCurrencyDecimalCount);
        }

        return new BaseCommandResponse<ResultSet<CurrencyRateDto>>()
        {
            Data = currencyRateList,
        };
    }
}
