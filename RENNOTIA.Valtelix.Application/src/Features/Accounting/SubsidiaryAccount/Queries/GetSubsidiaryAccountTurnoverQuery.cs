/*
 * Returns one page of subsidiary account turnover rows. The query combines the FilterModel fields
 * (filter, sort and page number) with account, date, document-number, fiscal-year, finalized,
 * state and source-system filters. The handler converts the two local date strings to system
 * dates, hands everything to the subsidiary account repository in one positional call, and returns
 * the repository's ResultSet unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    /// <summary>
    /// Every range bound is nullable and is passed on as given; the dates alone are first converted
    /// from local strings.
    /// </summary>
    public class GetSubsidiaryAccountTurnoverQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>>
    {
        public long? GroupAccountCode { get; set; }
        public long? LedgerAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        public string? FromDateLocal { get; set; }
        public string? ToDateLocal { get; set; }
        public long? FromNumber { get; set; }
        public long? ToNumber { get; set; }
        public short? FromFiscalYear { get; set; }
        public short? ToFiscalYear { get; set; }
        public bool? IsFinalized { get; set; }
        /// <summary>
        /// Both flags are non-nullable and default to false, so leaving them out means false.
        /// </summary>
        public bool HasTurnover { get; set; } = false;
        public bool HasBalance { get; set; } = false;
        public IEnumerable<AccDocumentType>? Types { get; set; }
        public IEnumerable<DocumentStateTurnover>? States { get; set; }
        public IEnumerable<SystemModule>? IssuerSystems { get; set; }
        public string? SelectionCriteria { get; set; }

    }
    internal sealed class GetSubsidiaryAccountTurnoverQueryHandler : IRequestHandler<GetSubsidiaryAccountTurnoverQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetSubsidiaryAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>> Handle(GetSubsidiaryAccountTurnoverQuery request, CancellationToken cancellationToken)
        {

            var dataContext = _unitOfWorkContext.GetUnitOfWork();

            // Each bound is converted on its own, so a missing FromDateLocal does not affect
            // ToDateLocal.
            var fromDate = request.FromDateLocal.GetSystemDate(defaultDate: default);

            var toDate = request.ToDateLocal.GetSystemDate(defaultDate: default);

            // Sort and PageNo come from FilterModel and are placed just before SelectionCriteria;
            // because many neighbouring parameters are long? or short?, reordering the arguments
            // would still compile but apply the wrong filters.
            var items = await dataContext.SubsidiaryAccountRepository.GetTurnoverAsync(
                request.GroupAccountCode,
                request.LedgerAccountCode,
                request. DetailAccountCode,
                  request.CostCenterAccountCode,
                request.ProjectAccountCode,
                fromDate,
                toDate,
                request.FromNumber,
                request.ToNumber,
                request.IsFinalized,
                request.FromFiscalYear,
                request.ToFiscalYear,
                request.Types, request.States,
                request.IssuerSystems, request.HasTurnover, request.HasBalance,
                request.Filter, request.Sort, request.PageNo, request.SelectionCriteria
                );
            // Only Data is set, with no message.
            return new BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>
            {
                Data = items
            };

        }
    }
}
