/*
 * Supplies cash desk entries for a selection list. The query adds an optional currency and user
 * code to the search text and selected code from ComboItemParamDto. The handler passes these to
 * GetItemsAsync and returns the ResultSet unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries;

public class GetCashDeskItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CashDeskItemDto>>>
{
    public long? CurrencyTypeCode { get; set; }

    /// <summary>
    /// Nullable, so a request may leave the user restriction unset and pass null through.
    /// </summary>
    public int? UserCode { get; set; }
}

internal sealed class GetCashDeskItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCashDeskItemsQuery, BaseCommandResponse<ResultSet<CashDeskItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<CashDeskItemDto>>> Handle(GetCashDeskItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Argument order matters: currency, user, search text, then selected code.
        var list = await unitOfWork.CashDeskRepository.GetItemsAsync(request.CurrencyTypeCode, request.UserCode, request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CashDeskItemDto>>
        {
            Data = list
        };
    }
}
