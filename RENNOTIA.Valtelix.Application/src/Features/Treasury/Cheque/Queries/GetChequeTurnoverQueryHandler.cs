/*
 * Returns the movement history of one cheque: outgoing turnovers when State is Out, incoming
 * turnovers for any other state, with DateLocal filled in from each row's Date before the list is
 * returned.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using Utils;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries
{

    /// <summary>
    /// Code identifies the cheque, and State picks which turnover source the handler reads.
    /// </summary>
    public class GetChequeTurnoverQuery : IRequest<BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>>
    {
        public long Code { get; set; }
        public ChequeInOut State { get; set; }
    }


    internal sealed class GetChequeTurnoverQueryHandler : IRequestHandler<GetChequeTurnoverQuery, BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetChequeTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>> Handle(GetChequeTurnoverQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var response = new BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>();

            if (request.State == ChequeInOut.Out)
            {
                var turnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(request.Code);
                response.Data = turnovers;
            }
            else
            {
                var turnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(request.Code);
                response.Data = turnovers;
            }

            // DateLocal is set here rather than by the repository. Each row's Date is converted
            // with GetSystemDate, and the returned row objects are updated in place.
            foreach (var turnover in response.Data)
            {
                turnover.DateLocal = turnover.Date.GetSystemDate();
            }

            return response;
        }
    }
}
