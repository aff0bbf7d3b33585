/*
 * Correspondent group plus its users as CodeNameModel items; Users is null until assigned.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;

public class CorrespondentGroupDetailDto : CorrespondentGroupDto
{
    public IEnumerable<CodeNameModel> Users { get; set; } = null!;
}
