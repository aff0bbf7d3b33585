/*
 * MediatR command describing a new attachment: the issuing system module, a key, the file bytes, a
 * file name and a note flag. The response carries the new attachment's code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
public class CreateAttachmentCommand : IRequest<BaseCommandResponse<long>>
{
    public SystemModule IssuerSystem { get; set; }
    public string Key { get; set; }
    /// <summary>
    /// Nullable, so a command may be sent with no file content.
    /// </summary>
    public byte[]? Data { get; set; }
    public string FileName { get; set; }   
    public bool IsNote { get; set; }           //ایا این در مسنجر برای یادداشت است یا خیر
}
