/*
 * Returns, through MediatR, the value that GetMaxCodeAsync gives for one group account code, as
 * the Data of a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries
{
    /// <summary>
    /// GroupAccountCode is the only input, so the result depends on the group account and not on
    /// any ledger code.
    /// </summary>
    public class GetMaxLedgerAccountCodeQuery : IRequest<BaseCommandResponse<Int64>>
    {
        public long GroupAccountCode { get; set; }
    }

    internal sealed class GetMaxLedgerAccountCodeQueryHandler
        : IRequestHandler<GetMaxLedgerAccountCodeQuery, BaseCommandResponse<Int64>>
    {
        private IUnitOfWorkContext unitOfWorkContext;

        public GetMaxLedgerAccountCodeQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<Int64>>
            Handle(GetMaxLedgerAccountCodeQuery request, CancellationToken cancellationToken)
        {
            // The value is returned as it comes, with no offset or check added here.
            var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.GetMaxCodeAsync(request.GroupAccountCode);

            return new BaseCommandResponse<Int64>()
            {
                Data = result
            };
        }
    }
}
