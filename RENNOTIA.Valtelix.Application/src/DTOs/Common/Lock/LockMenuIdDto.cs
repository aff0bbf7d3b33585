/*
 * Ties a menu id and its header, menu and system names to an integer technical code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock;

public class LockMenuIdDto
{
    public string? HeaderName { get; set; }
    public string? MenuId { get; set; }
    public string? MenuName { get; set; }
    public string? SystemName { get; set; }
    public int TechnicalCode { get; set; }
}
