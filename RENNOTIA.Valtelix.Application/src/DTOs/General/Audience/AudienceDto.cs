/*
 * Audience record: every AudienceHeaderDto field plus the PicThumb image bytes.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

public class AudienceDto : AudienceHeaderDto
{
    public byte[]? PicThumb { get; set; }
}
