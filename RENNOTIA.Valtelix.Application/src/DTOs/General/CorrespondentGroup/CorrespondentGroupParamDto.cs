/*
 * Group input; IsAllUserCredit is nullable here, and Users holds plain int codes and stays null
 * until set.
 */
using RENNOTIA.Shared.Common.Models;
using System.ComponentModel.DataAnnotations;

namespace RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;

public class CorrespondentGroupParamDto
{
    public string Name { get; set; } = null!;

    public string? Summary { get; set; }

    public bool? IsAllUserCredit { get; set; }

    public IEnumerable<int> Users { get; set; } = null!;
}
