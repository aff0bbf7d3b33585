/*
 * Answers a ledger account turnover action query through MediatR. It takes a unit of work from the
 * injected context and converts the request's local date bounds to system dates. It then passes
 * those dates and every other filter field, led by the action footer, to GetTurnoverActionAsync on
 * the ledger account repository. The returned DTO is wrapped in a BaseCommandResponse, and because
 * the handler adds no checks of its own, whatever the repository returns becomes Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries
{

    internal sealed class GetLedgerAccountTurnoverActionQueryHandler
        : IRequestHandler<GetLedgerAccountTurnoverActionQuery, BaseCommandResponse<AccountTurnoverActionDto>>
    {
        /// <summary>
        /// Set once by the constructor and only read afterwards; it hands out a unit of work on
        /// each request rather than holding one itself.
        /// </summary>
        private IUnitOfWorkContext unitOfWorkContext;

        public GetLedgerAccountTurnoverActionQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Handles the action request. No sort or page number is passed, unlike the paged turnover
        /// list, so the repository works on the whole filtered set.
        /// </summary>
        public async Task<BaseCommandResponse<AccountTurnoverActionDto>>
            Handle(GetLedgerAccountTurnoverActionQuery request, CancellationToken cancellationToken)
        {
            // Fetched inside Handle, so each request works with whatever unit of work the context
            // gives out at that moment.
            var uow = unitOfWorkContext.GetUnitOfWork();

            // Both bounds are converted before the call so the repository gets system dates rather
            // than local strings.
            var fromDate = request.FromDateLocal.GetSystemDate();
            var toDate = request.ToDateLocal.GetSystemDate();

            // ActionFooter goes first; after it the arguments follow the same order as in the
            // paged turnover query, except that Sort and PageNo are left out.
            var result = await uow.LedgerAccountRepository.GetTurnoverActionAsync(
                request.ActionFooter,
                request.GroupAccountCode,
                request.SubsidiaryAccountCode,
                request.DetailAccountCode,
                request.CostCenterAccountCode,
                request.ProjectAccountCode,
                fromDate,
                toDate,
                request.FromNumber,
                request.ToNumber,
                request.IsFinalized,
                request.FromFiscalYear,
                request.ToFiscalYear,
                request.Types,
                request.States,
                request.IssuerSystems,
                request.HasTurnover,
                request.HasBalance,
                request.Filter,
                request.SelectionCriteria);

            // Only Data is set, so every other member of the response keeps its default value.
            return new BaseCommandResponse<AccountTurnoverActionDto>()
            {
                Data = result
            };
        }
    }
}
