/*
 * Asks the ledger account repository whether a name counts as duplicated and returns that flag as
 * Data, with no message.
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
    public class IsDuplicatedLedgerAccountQuery : IRequest<BaseCommandResponse<bool>>
    {
        public string Name { get; set; }
        /// <summary>
        /// Code is nullable and is forwarded to IsDuplicatedAsync as is, null included; how null is
        /// treated is up to the repository.
        /// </summary>
        public long? Code { get; set; }
    }

    internal sealed class IsDuplicatedLedgerAccountQueryHandler
        : IRequestHandler<IsDuplicatedLedgerAccountQuery, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext unitOfWorkContext;

        public IsDuplicatedLedgerAccountQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>>
            Handle(IsDuplicatedLedgerAccountQuery request, CancellationToken cancellationToken)
        {
            // The handler adds no logic: both query fields go straight to the repository, and the
            // repository's bool becomes the response.
            var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.IsDuplicatedAsync(request.Name, request.Code);

            return new BaseCommandResponse<bool>()
            {
                Data = result
            };
        }
    }
}
