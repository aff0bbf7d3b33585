/*
 * Fetches one cash desk's details by code and wraps them in a response with no message. This is
 * the same GetAsync that the update and delete handlers use to read the stored desk.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries
{
    public sealed class GetCashDeskQuery : IRequest<BaseCommandResponse<CashDeskDetailDto>>
    {
        public long Code { get; set; }
    }
    internal sealed class GetCashDeskQueryHandler : IRequestHandler<GetCashDeskQuery, BaseCommandResponse<CashDeskDetailDto>>
    {

        readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetCashDeskQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext=unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CashDeskDetailDto>> Handle(GetCashDeskQuery request, CancellationToken cancellationToken)
        {
            // There is no existence check here. Whatever GetAsync yields for an unknown code
            // becomes Data.
            return new BaseCommandResponse<CashDeskDetailDto>()
            {
                Data = await _unitOfWorkContext.GetUnitOfWork().CashDeskRepository.GetAsync(request.Code)
            };
        }
    }


}
