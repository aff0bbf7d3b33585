/*
 * Gathers the action data for a group account turnover report. The query adds account-level, date,
 * number, fiscal-year, status and type criteria to the members it inherits from ActionFooterModel,
 * including ActionFooter and Filter. The handler passes all of them in one positional call to
 * GetTurnoverActionAsync and wraps the AccountTurnoverActionDto in a response. Unlike the paged
 * turnover query, dates arrive here already as DateTime, and no Sort or PageNo is sent.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries
{
    public class GetGroupAccountTurnoverActionQuery : ActionFooterModel,
        IRequest<BaseCommandResponse<AccountTurnoverActionDto>>
    {
        /// <summary>
        /// The five account codes are each nullable, so any level (ledger, subsidiary, detail, cost
        /// centre, project) can be left out on its own.
        /// </summary>
        public long? LedgerAccountCode { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }

        /// <summary>
        /// The range is already in DateTime form, unlike the local-date strings that
        /// GetGroupAccountTurnoverQuery converts itself.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// Document number range, each end optional.
        /// </summary>
        public long? FromNumber { get; set; }
        public long? ToNumber { get; set; }

        /// <summary>
        /// Fiscal year range stored as short, each end optional.
        /// </summary>
        public short? FromFiscalYear { get; set; }
        public short? ToFiscalYear { get; set; }

        /// <summary>
        /// IsFinalized is nullable and so has three states. HasTurnover and HasBalance are plain
        /// bools and default to false when the caller does not set them.
        /// </summary>
        public bool? IsFinalized { get; set; }
        public bool HasTurnover { get; set; }
        public bool HasBalance { get; set; }

        /// <summary>
        /// No default is assigned, so Types, States and IssuerSystems stay null unless the caller
        /// sets them.
        /// </summary>
        public IEnumerable<AccDocumentType> Types { get; set; }

        public IEnumerable<DocumentStateTurnover> States { get; set; }
        public IEnumerable<SystemModule> IssuerSystems { get; set; }

        /// <summary>
        /// Free-text criteria passed through as the last argument.
        /// </summary>
        public string? SelectionCriteria { get; set; }

    }

    internal sealed class GetGroupAccountTurnoverActionQueryHandler : IRequestHandler<GetGroupAccountTurnoverActionQuery, BaseCommandResponse<AccountTurnoverActionDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetGroupAccountTurnoverActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<AccountTurnoverActionDto>> Handle(GetGroupAccountTurnoverActionQuery request, CancellationToken cancellationToken)
        {

            // The arguments are positional and must follow GetTurnoverActionAsync's order,
            // including IsFinalized coming before the fiscal-year range. Swapping two parameters
            // of the same type, such as FromNumber and ToNumber, would still compile but would
            // filter the wrong way.
            var result = await _unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetTurnoverActionAsync(request.ActionFooter,
                                                                                            request.LedgerAccountCode, request.SubsidiaryAccountCode,
                                                                                            request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode,
                                                                                            request.FromDate, request.ToDate,
                                                                                            request.FromNumber, request.ToNumber,
                                                                                            request.IsFinalized,
                                                                                            request.FromFiscalYear, request.ToFiscalYear,
                                                                                            request.Types, request.States, request.IssuerSystems,
                                                                                            request.HasTurnover, request.HasBalance,
                                                                                            request.Filter, request.SelectionCriteria);

            return new BaseCommandResponse<AccountTurnoverActionDto>()
            {
                Data = result
            };
        }
    }
}
