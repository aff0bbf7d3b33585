/*
 * Bulletin list row: code, name, body, display window as local date and time strings, active and
 * modal flags, optional link, file name and registration date; BulletinDto extends it with image
 * bytes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Shared.Common.Models;



using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;

public class BulletinsDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string Body { get; set; } = null!;
    public string FromDateLocal { get; set; } = null!;
    public string FromTime { get; set; } = null!;
    public string ToDateLocal { get; set; } = null!;
    public string ToTime { get; set; } = null!;
    public bool IsActive { get; set; }
    public string? Link { get; set; }
    public string FileName { get; set; } = null!;
    public string RegDateLocal { get; set; } = null!;
    public bool IsModal { get; set; }
}
