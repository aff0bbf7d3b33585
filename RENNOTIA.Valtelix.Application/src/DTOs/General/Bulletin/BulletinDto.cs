/*
 * Full bulletin view: every BulletinsDto field plus the PicThumb image bytes; sealed, so nothing
 * extends it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Shared.Common.Models;



using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;

public sealed class BulletinDto : BulletinsDto
{
    public byte[]? PicThumb { get; set; }
}
