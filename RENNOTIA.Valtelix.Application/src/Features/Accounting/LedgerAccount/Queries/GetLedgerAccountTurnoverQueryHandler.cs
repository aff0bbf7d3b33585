/*
 * Answers the paged ledger account turnover query through MediatR. It takes a unit of work from
 * the injected context and converts the local date bounds to system dates. It forwards those
 * dates, every filter field, the sort and the page number to GetTurnoverAsync on the ledger
 * account repository. The returned ResultSet of turnover DTOs is placed unchanged into the Data of
 * a BaseCommandResponse, and no checks are added here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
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

    internal sealed class GetLedgerAccountTurnoverQueryHandler
        : IRequestHandler<GetLedgerAccountTurnoverQuery, BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
    {
        /// <summary>
        /// Assigned only in the constructor; a unit of work is drawn from it again on every Handle
        /// call.
        /// </summary>
        private IUnitOfWorkContext unitOfWorkContext;

        public GetLedgerAccountTurnoverQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Keep the argument order in step with GetTurnoverAsync, since many of the nullable long
        /// and short parameters would still compile if two were swapped.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
            Handle(GetLedgerAccountTurnoverQuery request, CancellationToken cancellationToken)
        {
            // Requested on each call, so this handler keeps no unit of work between requests.
            var uow = unitOfWorkContext.GetUnitOfWork();

            // Converted before the repository call; the raw local strings never reach the query.
            var fromDate = request.FromDateLocal.GetSystemDate();
            var toDate = request.ToDateLocal.GetSystemDate();

            // Sort and PageNo sit between Filter and SelectionCriteria. They are the only
            // arguments the action handler does not pass, and that handler passes ActionFooter in
            // their place.
            var result = await uow.LedgerAccountRepository.GetTurnoverAsync(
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
                request.Sort,
                request.PageNo,
                request.SelectionCriteria);

            // Only Data is filled, leaving the other members of the response at their defaults.
            return new BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>()
            {
                Data = result
            };
        }
    }
}
