/*
 * Runs the subsidiary-account turnover query for an action footer and returns a single
 * AccountTurnoverActionDto. The request carries the same account, date, document-number,
 * fiscal-year, state and source-system filters as the paged turnover query, plus the ActionFooter
 * and Filter inherited from ActionFooterModel. The handler converts the two local date strings to
 * system dates, then passes the footer and every filter to the subsidiary account repository in
 * one positional call. No sort or page number is involved.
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
    /// Each range is given as a From/To pair for dates, document numbers and fiscal years; every
    /// bound is nullable and reaches the repository unchanged.
    /// </summary>
    public class GetSubsidiaryAccountTurnoverActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<DTOs.Accounting.Account.AccountTurnoverActionDto>>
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
        /// HasTurnover and HasBalance default to false, so a caller who omits them sends false
        /// rather than no preference.
        /// </summary>
        public bool HasTurnover { get; set; } = false;
        public bool HasBalance { get; set; } = false;
        /// <summary>
        /// Types, States and IssuerSystems are passed through untouched, so null and an empty
        /// sequence reach the repository as different values.
        /// </summary>
        public IEnumerable<AccDocumentType>? Types { get; set; }
        public IEnumerable<DocumentStateTurnover>? States { get; set; }
        public IEnumerable<SystemModule>? IssuerSystems { get; set; }
        /// <summary>
        /// Sent to the repository as the last argument, after Filter.
        /// </summary>
        public string? SelectionCriteria { get; set; }

    }
    internal sealed class GetSubsidiaryAccountTurnoverActionQueryHandler : IRequestHandler<GetSubsidiaryAccountTurnoverActionQuery, BaseCommandResponse<DTOs.Accounting.Account.AccountTurnoverActionDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetSubsidiaryAccountTurnoverActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<DTOs.Accounting.Account.AccountTurnoverActionDto>> Handle(GetSubsidiaryAccountTurnoverActionQuery request, CancellationToken cancellationToken)
        {

            // One unit of work supplies the repository for this call.
            var dataContext = _unitOfWorkContext.GetUnitOfWork();


            // GetSystemDate converts the local date string, with the default value of its
            // parameter type passed as defaultDate.
            var fromDate = request.FromDateLocal.GetSystemDate(defaultDate: default);

            var toDate = request.ToDateLocal.GetSystemDate(defaultDate: default);

            // ActionFooter comes first, followed by the same filter order the paged query uses;
            // several adjacent parameters share a type, such as the long? codes and the From/To
            // numbers, so swapping two of them would still compile but bind the wrong filters.
            var items = await dataContext.SubsidiaryAccountRepository.GetTurnoverActionAsync(
                request.ActionFooter,
                request.GroupAccountCode,
                request.LedgerAccountCode,
                request.DetailAccountCode,
                  request.CostCenterAccountCode,
                request.ProjectAccountCode,
                fromDate,
                toDate,
                request.FromNumber,
                request.ToNumber,
                request.IsFinalized,
                request.FromFiscalYear,
                request.ToFiscalYear, request.Types, request.States,
                request.IssuerSystems, request.HasTurnover, request.HasBalance,
                request.Filter, request.SelectionCriteria
                );
            // Data is the repository's DTO unchanged, and no message is set.
            return new BaseCommandResponse<DTOs.Accounting.Account.AccountTurnoverActionDto>
            {
                Data = items
            };

        }
    }
}
