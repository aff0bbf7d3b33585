/*
 * Extends FilterModel with survey filters. The dates arrive as local strings, and StartDate and
 * EndDate convert them through GetSystemDate each time they are read.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class GetFilteredSurveyQueryDto : FilterModel
{
    public string StartDateLocal { get; set; }
    public string EndDateLocal { get; set; }
    public bool? IsActive { get; set; }

    public byte? SaleType { get; set; }

    /// <summary>
    /// Null when the local string is null, because of the null-conditional call.
    /// </summary>
    public DateTime? StartDate => StartDateLocal?.GetSystemDate();
    public DateTime? EndDate => EndDateLocal?.GetSystemDate();
}
