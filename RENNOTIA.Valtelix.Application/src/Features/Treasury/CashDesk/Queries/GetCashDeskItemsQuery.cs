/*
 * Supplies cash desk entries for a selection list. The query's CurrencyTypeCode and UserCode are
 * combined with Search and SelectedCode inherited from ComboItemParamDto, and all four are passed
 * unchanged to GetItemsAsync. Any filtering or ordering of the entries happens in the repository,
 * not here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries
{
    public class GetCashDeskItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CashDeskItemDto>>>
    {
        /// <summary>
        /// Both extra filters are nullable and are forwarded as is. UserCode is an int, while the
        /// currency code is a long.
        /// </summary>
        public long? CurrencyTypeCode {  get; set; }
        public int? UserCode { get; set; }
    }

    internal sealed class GetCashDeskItemsQueryHandler : IRequestHandler<GetCashDeskItemsQuery, BaseCommandResponse<ResultSet<CashDeskItemDto>>>
    {

        IUnitOfWorkContext _unitOfWorkContext;

        public GetCashDeskItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;         
        }

        public async Task<BaseCommandResponse<ResultSet<CashDeskItemDto>>> Handle(GetCashDeskItemsQuery request, CancellationToken cancellationToken)
        {
            // The response carries only Data. No message is set, even when the repository returns
            // an empty set.
            return new BaseCommandResponse<ResultSet<CashDeskItemDto>>()
            {
                Data = await _unitOfWorkContext.GetUnitOfWork().CashDeskRepository.GetItemsAsync(request.CurrencyTypeCode,request.UserCode,request.Search, request.SelectedCode)
            };
        }
    }


}
