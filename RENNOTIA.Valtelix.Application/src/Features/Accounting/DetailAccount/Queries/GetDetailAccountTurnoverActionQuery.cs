/*
 * Defines the filter for a detail-account turnover footer and the handler that answers it. The
 * handler passes every filter value to one repository call in a fixed order and wraps the footer
 * it returns in a BaseCommandResponse. The local date strings are converted to system dates first,
 * and missing type and state lists are replaced with empty ones. ActionFooter and Filter are not
 * declared in the query, so they come from ActionFooterModel.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class GetDetailAccountTurnoverActionQuery : ActionFooterModel,IRequest<BaseCommandResponse<AccountTurnoverActionDto>>
{
    public DetailAccountLevel Level { get; set; }
    public long? GroupAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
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
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    public IEnumerable<AccDocumentType>? Types { get; set; }
    public IEnumerable<DocumentStateTurnover>? States { get; set; }
    public IEnumerable<SystemModule>? IssuerSystems { get; set; }
}

/// <summary>
/// The primary-constructor parameter is copied into a readonly field, and the handler uses only
/// that field.
/// </summary>
internal sealed class GetDetailAccountTurnoverActionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountTurnoverActionQuery, BaseCommandResponse<AccountTurnoverActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<AccountTurnoverActionDto>> Handle(GetDetailAccountTurnoverActionQuery request, CancellationToken cancellationToken)
    {
        // The same selection as the turnover list, so the footer totals its rows.
        var footer = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetTurnoverActionAsync(
            request.ActionFooter, request.Level, request.GroupAccountCode, request.LedgerAccountCode, request.SubsidiaryAccountCode,
            request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode,
            request.FromDateLocal.GetSystemDate(defaultDate: default), request.ToDateLocal.GetSystemDate(defaultDate: default),
            request.FromNumber, request.ToNumber, request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear,
            request.Types ?? [], request.States ?? [], request.IssuerSystems,
            request.HasTurnover, request.HasBalance, request.Filter);

        return new BaseCommandResponse<AccountTurnoverActionDto> { Data = footer };
    }
}
