/*
 * Summarises a lock with a correspondent name and its from and to dates, kept as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock;

public class LockHeaderLiteDto
{
    public string? CorrespondentName { get; set; }
    public string? FromDate { get; set; }
    public string? ToDate { get; set; }
}
