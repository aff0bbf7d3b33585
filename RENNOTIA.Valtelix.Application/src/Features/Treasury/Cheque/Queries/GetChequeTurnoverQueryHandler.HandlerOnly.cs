/*
 * Returns a cheque's turnover rows, read from outgoing or incoming history according to State,
 * with a local date filled in on each row.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries
{
    internal sealed class GetChequeTurnoverQueryHandler : IRequestHandler<GetChequeTurnoverQuery, BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetChequeTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>> Handle(GetChequeTurnoverQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var response = new BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>();

            // Only ChequeInOut.Out reads the outgoing history. Every other State value falls
            // through to the incoming lookup.
            if (request.State == ChequeInOut.Out)
            {
                var result = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(request.Code);

                response.Data = result;
            }
            else
            {
                var result = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(request.Code);
                
                response.Data = result;
            }

            // Each returned row is changed in place: DateLocal is set from its Date through
            // GetSystemDate before the list is returned.
            foreach(var item in response.Data)
            {
                item.DateLocal = item.Date.GetSystemDate();
            }

            return response;
        }
    }
}
