/*
 * Returns one page of cash desks. The request's CurrencyTypeCode, together with Filter, Sort and
 * PageNo inherited from FilterModel, is passed unchanged to the repository's GetAllAsync, and the
 * resulting set is wrapped as Data with no Message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries
{
    public sealed class GetAllCashDeskQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CashDeskDto>>>
    {
        /// <summary>
        /// Nullable, and forwarded as the first GetAllAsync argument exactly as received.
        /// </summary>
        public long? CurrencyTypeCode { get; set; }
    }


    /// <summary>
    /// The handler's name differs from the query's. MediatR pairs them through the IRequestHandler
    /// generic arguments, not by name.
    /// </summary>
    internal sealed class GetCashDeskListQueryHandler : IRequestHandler<GetAllCashDeskQuery, BaseCommandResponse<ResultSet<CashDeskDto>>>
    {

        readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetCashDeskListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext=unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<CashDeskDto>>> Handle(GetAllCashDeskQuery request, CancellationToken cancellationToken)
        {              
                return new BaseCommandResponse<ResultSet<CashDeskDto>>()
                {
                    Data = await _unitOfWorkContext.GetUnitOfWork().CashDeskRepository.GetAllAsync(request.CurrencyTypeCode,request.Filter, request.Sort, request.PageNo)
                };        
        }
    }


}
