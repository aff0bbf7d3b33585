/*
 * Returns one page of cash desks as a ResultSet of CashDeskDto. The query takes filter, sort and
 * page number from FilterModel and adds an optional currency filter. The handler passes all four
 * to GetAllAsync and wraps the result unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries;

public sealed class GetAllCashDeskQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CashDeskDto>>>
{
    public long? CurrencyTypeCode { get; set; }
}

internal sealed class GetCashDeskListQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllCashDeskQuery, BaseCommandResponse<ResultSet<CashDeskDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<CashDeskDto>>> Handle(GetAllCashDeskQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Argument order is currency, filter, sort, page number. CurrencyTypeCode may be null, and
        // its handling is left to GetAllAsync.
        var list = await unitOfWork.CashDeskRepository.GetAllAsync(request.CurrencyTypeCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<CashDeskDto>>
        {
            Data = list
        };
    }
}
