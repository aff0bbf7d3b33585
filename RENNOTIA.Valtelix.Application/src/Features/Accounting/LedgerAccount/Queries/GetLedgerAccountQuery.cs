/*
 * Loads one ledger account by code through MediatR. The handler reads a LedgerAccountDto from the
 * repository, calls GetFinancialStatementName on it with the translator, and returns it as Data.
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
    public class GetLedgerAccountQuery : IRequest<BaseCommandResponse<LedgerAccountDto>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetLedgerAccountQueryHandler
        : IRequestHandler<GetLedgerAccountQuery, BaseCommandResponse<LedgerAccountDto>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private Contracts.IHelpers.ITranslate translate;

        public GetLedgerAccountQueryHandler(
            IUnitOfWorkContext unitOfWorkContext,
            Contracts.IHelpers.ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        public async Task<BaseCommandResponse<LedgerAccountDto>>
            Handle(GetLedgerAccountQuery request, CancellationToken cancellationToken)
        {

            // The code is passed as given; the handler makes no check of its own on it.
            var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.GetAsync(request.Code);
            // This runs on the loaded DTO before it is returned, so whatever the call sets becomes
            // part of the response. The translator field exists for this step alone.
            result.GetFinancialStatementName(translate);

            return new BaseCommandResponse<LedgerAccountDto>()
            {
                Data = result
            };
        }
    }
}
