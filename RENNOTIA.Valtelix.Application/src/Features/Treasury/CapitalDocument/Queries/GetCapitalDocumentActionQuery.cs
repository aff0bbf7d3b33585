/*
 * Carries the filters for the capital document action request. ActionFooter and Filter come from
 * ActionFooterModel, and the handler passes the other values to the repository as they are.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetCapitalDocumentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<DTOs.Treasury.CapitalDocument.CapitalDocumentActionDto>>
{
    public long? FromSerial { get; set; }
    public long? ToSerial { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public bool? IsConfirmed { get; set; }
    public long? CapitalistCode { get; set; }
    public string? SelectionCriteria { get; set; }
}
