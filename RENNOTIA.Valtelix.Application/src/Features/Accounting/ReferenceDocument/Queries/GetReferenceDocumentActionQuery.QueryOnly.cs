/*
 * Carries the same date, confirmation and criteria filters as the list query, plus the inherited
 * action footer, for an aggregate over reference documents.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;

public class GetReferenceDocumentActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<ReferenceDocumentActionDto>>
{
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public bool? ConfirmationState { get; set; }
    public string? SelectionCriteria { get; set; }
}
