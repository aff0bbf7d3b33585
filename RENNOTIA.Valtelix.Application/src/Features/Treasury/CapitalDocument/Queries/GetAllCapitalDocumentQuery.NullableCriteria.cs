/*
 * Query for a page of capital document headers. FilterModel supplies the filter, sort and paging.
 * This type adds nullable criteria: a serial range, a date range, a confirmation state, a
 * capitalist code and a free-text selection criteria string.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
public class GetAllCapitalDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>>
{
    public long? FromSerial { get; set; }
    public long? ToSerial { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public bool? IsConfirmed { get; set; }
    public long? CapitalistCode { get; set; }
    public string? SelectionCriteria { get; set; }
}
