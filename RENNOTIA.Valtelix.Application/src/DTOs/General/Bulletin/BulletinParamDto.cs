/*
 * Bulletin input with the same fields as BulletinsDto except Code and RegDateLocal, plus optional
 * image bytes.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;

public class BulletinParamDto
{
    public string Body { get; set; } = null!;
    public string Name { get; set; } = null!;
    /// <summary>
    /// Dates and times are separate strings; nothing here parses them or checks that the from
    /// values come before the to values.
    /// </summary>
    public string FromDateLocal { get; set; } = null!;
    public string FromTime { get; set; } = null!;
    public string ToDateLocal { get; set; } = null!;
    public string ToTime { get; set; } = null!;
    public bool IsActive { get; set; }
    public string? Link { get; set; }
    public byte[]? PicThumb { get; set; }
    public string FileName { get; set; } = null!;
    public bool IsModal { get; set; }
}
