/*
 * Defines the request for listing capital document headers, adding optional serial and date
 * bounds, confirmation state, capitalist code and a selection string to FilterModel's filter, sort
 * and paging.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetAllCapitalDocumentQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>>
{
    public long? FromSerial { get; set; }
    public long? ToSerial { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public bool? IsConfirmed { get; set; }
    public long? CapitalistCode { get; set; }

    public string SelectionCriteria { get; set; }
}
