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
    /// <summary>
    /// Paged ledger turnover and balance report. The filter, sort and page number come from
    /// FilterModel; the other properties narrow the accounts and documents counted.
    /// </summary>
    public class GetLedgerAccountTurnoverQuery :
        FilterModel,
        IRequest<BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
    {
        public long? GroupAccountCode { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }

        /// <summary>
        /// The from and to dates are local date strings that the handler converts with
        /// GetSystemDate.
        /// </summary>
        public string FromDateLocal { get; set; }
        public string ToDateLocal { get; set; }
        public long? FromNumber { get; set; }
        public long? ToNumber { get; set; }
        public short? FromFiscalYear { get; set; }
        public short? ToFiscalYear { get; set; }
        public bool? IsFinalized { get; set; }
        /// <summary>
        /// Both flags default to false when the client leaves them out.
        /// </summary>
        public bool HasTurnover { get; set; } = false;
        public bool HasBalance { get; set; } = false;

        /// <summary>
        /// Null collections are forwarded to the repository unchanged.
        /// </summary>
        public IEnumerable<AccDocumentType>? Types { get; set; }
        public IEnumerable<DocumentStateTurnover>? States { get; set; }
        public IEnumerable<SystemModule>? IssuerSystems { get; set; }

    }

    internal sealed class GetLedgerAccountTurnoverQueryHandler
        : IRequestHandler<GetLedgerAccountTurnoverQuery, BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
    {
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
            var uow = unitOfWorkContext.GetUnitOfWork();

            // Converted before the repository call; the raw local strings never reach the query.
            var fromDate = request.FromDateLocal.GetSystemDate();
            var toDate = request.ToDateLocal.GetSystemDate();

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
                request.PageNo);

            return new BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>()
            {
                Data = result
            };
        }
    }
}
