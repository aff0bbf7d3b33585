/*
 * Debit and credit amounts, both nullable so a missing amount stays distinct from zero.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public sealed class CorrespondentActionDto
{
    public decimal? Debit { get; set; }

    public decimal? Credit { get; set; }
}
