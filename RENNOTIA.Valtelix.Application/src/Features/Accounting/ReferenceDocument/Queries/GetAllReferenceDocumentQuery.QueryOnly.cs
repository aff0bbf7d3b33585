/*
 * Carries the date range, confirmation filter and selection criteria for listing reference
 * documents, on top of the inherited filter, sort and paging fields.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;

public class GetAllReferenceDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ReferenceDocumentDto>>>
{
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    /// <summary>
    /// Null passes through to the repository as it is.
    /// </summary>
    public bool? ConfirmationState { get; set; }
    public string? SelectionCriteria { get; set; }
}
