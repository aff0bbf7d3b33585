/*
 * Carries the document numbers and save options for creating a reference document; the date fields
 * matter only for a manual date.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public class CreateReferenceDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> DocumentNumbers { get; set; }
    public string? Summary { get; set; }
    public ReferenceDocumentSaveType SaveType { get; set; }
    /// <summary>
    /// When this is ManualDate, the validator parses DateLocal and requires it to fall inside the
    /// fiscal year; otherwise DateLocal is not checked.
    /// </summary>
    public ReferenceDocumentDateType? DateType { get; set; }
    public string? DateLocal { get; set; }
}
