/*
 * Fetches the subsidiary account balances linked to one accounting document. The handler passes
 * the document number, date and fiscal year to the document repository and wraps whatever comes
 * back in a response, without a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    /// <summary>
    /// All three keys are non-nullable, so an omitted value arrives as 0, or as DateTime.MinValue
    /// for the date, not as null.
    /// </summary>
    public class GetSubsidiaryAccountBalanceQuery : IRequest<BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>>
    {
        public long DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public short FiscalYear { get; set; }
    }
    internal sealed class GetSubsidiaryAccountBalanceQueryHandler : IRequestHandler<GetSubsidiaryAccountBalanceQuery, BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetSubsidiaryAccountBalanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>> Handle(GetSubsidiaryAccountBalanceQuery request, CancellationToken cancellationToken)
        {

            // The lookup sits on DocumentRepository rather than the subsidiary account repository,
            // and the cancellation token is not passed on.
            var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetSubsidiaryAccountBalance(request.DocumentNumber, request.DocumentDate, request.FiscalYear);

            // Only Data is set, holding the repository's sequence exactly as returned.
            return new BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>
            {
                Data = result
            };

        }
    }
}
