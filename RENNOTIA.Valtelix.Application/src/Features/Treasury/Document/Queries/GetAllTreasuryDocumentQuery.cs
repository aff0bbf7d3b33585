/*
 * Carries the filters for a paged listing of treasury document headers. These are operation types,
 * a date range, selected serials, a trs-only flag, the issuing user and a sub-system, on top of
 * the paging fields inherited from FilterModel.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class GetAllTreasuryDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>>
{
    /// <summary>
    /// Several operation types can be given at once as a collection.
    /// </summary>
    public IEnumerable<TrsOperationType> TrsOperationType { get; set; }

    public DateTime? FromDate { get; set; }

    public DateTime? ToDate { get; set; }
    public string SelectedSerials { get; set; }
    public bool? OnlyTrs { get; set; }
    public int? IssuerUserCode { get; set; }

    public string Fields { get; set; } // just to pass it to repo as it has Fields input

    public ShopSystemType? SubSystem { get; set; }
}
