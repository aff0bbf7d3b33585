/*
 * Answers a filtered, sorted and paged request for currency rates, and shapes each row for
 * display. The handler passes the filter, sort and page number inherited from FilterModel to the
 * rate repository. It then fills each row's local date and time from its FromDate and rounds every
 * rate to the logged-in user's base currency decimal count. Finally it wraps the set in a
 * response.
 */
using System.Collections.Concurrent;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

public class GetAllCurrencyRateQuery :
    FilterModel,
    IRequest<BaseCommandResponse<ResultSet<CurrencyRateDto>>>
{
}

internal sealed class GetAllCurrencyRateQueryHandler
    (IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper) :
    IRequestHandler<GetAllCurrencyRateQuery, 
        BaseCommandResponse<ResultSet<CurrencyRateDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<CurrencyRateDto>>> Handle(
        GetAllCurrencyRateQuery request,
        CancellationToken cancellationToken)
    {
        var resultSet = await unitOfWorkContext.GetUnitOfWork()
            .CurrencyRateRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        foreach (var item in resultSet.Result)
        {
            item.FromDateLocal = item.FromDate.GetSystemDate();
            item.FromTime = item.FromDate.GetFullTime();
            // Math.Round with a digit count uses banker's rounding, so with a decimal count of 2 a
            // rate of 1.125 becomes 1.12, not 1.13.
            item.Rate = Math.Round(item.Rate, tokenHelper.LoginInfo.BaseCurrencyDecimalCount);
        }
        
        return new BaseCommandResponse<ResultSet<CurrencyRateDto>>
        {
            Data = resultSet
        };
    }
}
