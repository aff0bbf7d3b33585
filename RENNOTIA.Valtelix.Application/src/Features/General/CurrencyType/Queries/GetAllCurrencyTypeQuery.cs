/*
 * Returns one page of currency types. It passes the request's Filter, Sort and PageNo from
 * FilterModel unchanged to the currency type repository and wraps the result set as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

/// <summary>
/// Sealed and empty: all query inputs come from FilterModel.
/// </summary>
public sealed class GetAllCurrencyTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CurrencyTypeDto>>>
{
}

internal sealed class GetAllCurrencyTypeQueryHandler
    : IRequestHandler<GetAllCurrencyTypeQuery, BaseCommandResponse<ResultSet<CurrencyTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCurrencyTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CurrencyTypeDto>>> Handle(GetAllCurrencyTypeQuery request,
        CancellationToken cancellationToken)
    {
        // Unlike the currency rate list, rows are returned exactly as the repository produced
        // them, with no rounding or date formatting.
        ResultSet<CurrencyTypeDto> currencyTypeList =
            await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetAllAsync(request.Filter, request.Sort,
                request.PageNo);

        return new BaseCommandResponse<ResultSet<CurrencyTypeDto>>()
        {
            Data = currencyTypeList,
        };
    }
}
