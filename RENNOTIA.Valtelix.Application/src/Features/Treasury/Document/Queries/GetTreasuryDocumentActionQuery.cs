/*
 * Request for treasury document actions. It takes the same filters as the header listing query,
 * but on top of ActionFooterModel, and is answered with a TreasuryDocumentActionDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class GetTreasuryDocumentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<TreasuryDocumentActionDto>>
{
    public IEnumerable<TrsOperationType> TrsOperationType { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    /// <summary>
    /// Unlike the listing query, SelectedSerials is declared nullable here.
    /// </summary>
    public string? SelectedSerials { get; set; }
    public bool? OnlyTrs { get; set; }
    public int? IssuerUserCode { get; set; }
    public ShopSystemType? SubSystem { get; set; }
}
