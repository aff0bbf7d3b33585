/*
 * Carries the attachments for a document or note identified by Key; the caller must set
 * Attachments and Key.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class UpdateDocumentAttachmentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<AttachmentCommandDto> Attachments { get; set; } = null!;
    public bool IsNote { get; set; }
    public string Key { get; set; } = null!;
}
