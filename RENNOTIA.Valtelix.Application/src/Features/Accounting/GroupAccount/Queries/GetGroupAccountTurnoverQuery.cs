/*
 * Returns a paged list of group account turnovers. The query takes the same account, number,
 * fiscal-year, status and type criteria as the action query, but its date range arrives as
 * local-format strings. The handler converts both dates with the Utils GetSystemDate extension. It
 * then passes everything, plus Filter, Sort and PageNo from FilterModel, in one positional call to
 * GetTurnoverAsync and wraps the resulting ResultSet in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries
{
    public class GetGroupAccountTurnoverQuery : FilterModel,
        IRequest<BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>>
    {
        /// <summary>
        /// Each account level is nullable and can be omitted on its own.
        /// </summary>
        public long? LedgerAccountCode { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }

        /// <summary>
        /// Local date strings, turned into system dates in the handler rather than bound as
        /// DateTime.
        /// </summary>
        public string? FromDateLocal { get; set; }
        public string? ToDateLocal { get; set; }

        public long? FromNumber { get; set; }
        public long? ToNumber { get; set; }

        public short? FromFiscalYear { get; set; }
        public short? ToFiscalYear { get; set; }

        /// <summary>
        /// IsFinalized has three states; the two bools default to false.
        /// </summary>
        public bool? IsFinalized { get; set; }
        public bool HasTurnover { get; set; }
        public bool HasBalance { get; set; }

        /// <summary>
        /// These collections have no default, so they are null unless the caller sets them.
        /// </summary>
        public IEnumerable<AccDocumentType> Types { get; set; }

        public IEnumerable<DocumentStateTurnover> States { get; set; }
        public IEnumerable<SystemModule> IssuerSystems { get; set; }

        public string? SelectionCriteria { get; set; }

    }

    internal sealed class GetGroupAccountTurnoverQueryHandler : IRequestHandler<GetGroupAccountTurnoverQuery, BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetGroupAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>> Handle(GetGroupAccountTurnoverQuery request, CancellationToken cancellationToken)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Each end of the range is converted separately, so a null FromDateLocal does not stop
            // ToDateLocal from being converted.
            var fromDate = request.FromDateLocal.GetSystemDate();
            var toDate = request.ToDateLocal.GetSystemDate();

            // The call is positional and must match GetTurnoverAsync's order. Compared with the
            // action query, it uses the converted dates and adds Sort and PageNo just before
            // SelectionCriteria.
            var result = await unitOfWork.GroupAccountRepository.GetTurnoverAsync(request.LedgerAccountCode, request.SubsidiaryAccountCode,
                                                                            request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode,
                                                                            fromDate, toDate, request.FromNumber, request.ToNumber,
                                                                            request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear,
                                                                            request.Types, request.States, request.IssuerSystems,
                                                                            request.HasTurnover, request.HasBalance,
                                                                            request.Filter, request.Sort, request.PageNo, request.SelectionCriteria);

            return new BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>()
            {
                Data = result
            };
        }
    }
}
