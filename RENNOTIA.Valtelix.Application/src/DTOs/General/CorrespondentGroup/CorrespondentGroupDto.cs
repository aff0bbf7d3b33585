/*
 * Correspondent group row: code, name, optional summary and an IsAllUserCredit flag.
 */
using RENNOTIA.Shared.Common.Models;



using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;

public class CorrespondentGroupDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Summary { get; set; }
    public bool IsAllUserCredit { get; set; }
}
