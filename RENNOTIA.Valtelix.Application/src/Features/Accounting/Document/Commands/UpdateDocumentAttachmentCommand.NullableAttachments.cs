/*
 * Defines a MediatR request with a bool response that names a document by Key, flags whether it is
 * a note, and may carry a list of attachments.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class UpdateDocumentAttachmentCommand :
    IRequest<BaseCommandResponse<bool>>
{
    public string Key { get; set; } = null!;
    public bool IsNote { get; set; } = false;

    public IEnumerable<AttachmentCommandDto>? Attachments { get; set; }
}
