/*
 * Request carrying only ToDateLocal, a local date string, and expecting a DocumentStateSummaryDto
 * in its response.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetDocumentStateSummaryQuery : IRequest<BaseCommandResponse<DocumentStateSummaryDto>>
{
    #region Properties

    public string ToDateLocal { get; set; }

    #endregion
}
