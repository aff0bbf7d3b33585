/*
 * Minimal audience reference holding only code, name and an optional mobile number.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

public class AudiencePurchaseDto
{
    public long Code { get; set; }

    public string Name { get; set; } = null!;

    public string? MobileNo { get; set; }
}
