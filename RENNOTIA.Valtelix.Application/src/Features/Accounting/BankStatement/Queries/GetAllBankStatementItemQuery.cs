/*
 * Carries the filters for a paged listing of bank statement items, on top of the filter, sort and
 * page fields inherited from FilterModel.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

public class GetAllBankStatementItemQuery : FilterModel,  IRequest<BaseCommandResponse<ResultSet<BankStatementItemDto>>>
{
    public long BankStatementCode { get; set; }
    /// <summary>
    /// Local date strings; the handler converts both with GetSystemDate before querying.
    /// </summary>
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public bool? HasBankDiscrepancyLink { get; set; }
    public string? SelectionCriteria { get; set; }
}
