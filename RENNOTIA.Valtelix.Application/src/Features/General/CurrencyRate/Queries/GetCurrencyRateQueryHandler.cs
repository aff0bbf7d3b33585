/*
 * Loads one currency rate by code and prepares it for display. The start date is split into a
 * local date value and a time value. The rate is rounded to the base currency's decimal count from
 * the current login. A missing record comes back as null Data with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

internal sealed class GetCurrencyRateQueryHandler : IRequestHandler<GetCurrencyRateQuery, BaseCommandResponse<CurrencyRateDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetCurrencyRateQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<CurrencyRateDto>> Handle(
        GetCurrencyRateQuery request, 
        CancellationToken cancellationToken)
    {
        // Each call fetches the unit of work from the context rather than caching it in a field.
        var dto = await _unitOfWorkContext.GetUnitOfWork().CurrencyRateRepository.GetAsync(request.Code);
        if (dto != null)
        {
            dto.FromDateLocal = dto.FromDate.GetSystemDate();
            dto.FromTime = dto.FromDate.GetFullTime();
            // Math.Round uses its default midpoint rule, round-half-to-even. With 2 decimals, a
            // decimal rate of 12.345 becomes 12.34 and 12.355 becomes 12.36.
            dto.Rate = Math.Round(dto.Rate, _tokenHelper.LoginInfo.BaseCurrencyDecimalCount);
        }
        return new BaseCommandResponse<CurrencyRateDto>
        {
            Data = dto
        };
    }
}
