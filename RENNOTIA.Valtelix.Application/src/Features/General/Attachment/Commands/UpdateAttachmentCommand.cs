/*
 * MediatR command that changes an existing attachment, identified by Code. It carries a new issuer
 * system, a key and a note flag but no file content.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;

public class UpdateAttachmentCommand : IRequest<BaseCommandResponse<bool>>
{
    public SystemModule IssuerSystem { get; set; }
    public string Key { get; set; }
    public long Code { get; set; }
    public bool IsNote { get; set; }           //ایا این در مسنجر برای یادداشت است یا خیر
}
