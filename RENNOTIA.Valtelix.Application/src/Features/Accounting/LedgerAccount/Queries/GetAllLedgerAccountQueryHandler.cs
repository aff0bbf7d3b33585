/*
 * Lists ledger accounts for a group code, passing the request's filter, sort and page number to
 * the ledger-account repository, and wraps the result set in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries
{

    internal sealed class GetAllLedgerAccountQueryHandler
        : IRequestHandler<GetAllLedgerAccountQuery, BaseCommandResponse<ResultSet<LedgerAccountDto>>>
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards.
        /// </summary>
        private IUnitOfWorkContext unitOfWorkContext;

        public GetAllLedgerAccountQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        /// <summary>
        /// The repository result goes back as it is; paging, filtering and sorting are left
        /// entirely to the repository call.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<LedgerAccountDto>>>
            Handle(GetAllLedgerAccountQuery request, CancellationToken cancellationToken)
        {
            // Arguments go in the order group code, filter, sort, page number. The cancellation
            // token is not forwarded.
            var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.GetAllAsync(
                request.GroupCode,
                request.Filter,
                request.Sort,
                request.PageNo);

            return new BaseCommandResponse<ResultSet<LedgerAccountDto>>()
            {
                Data = result
            };
        }
    }
}
