/*
 * MediatR command carrying the code of the attachment to delete.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;

public class DeleteAttachmentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
