/*
 * Extends the correspondent input with a list index, optional account filters, a default currency
 * code and an audience flag.
 */
using RENNOTIA.Shared.Common.Models;
using System.ComponentModel.DataAnnotations;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public class CorrespondentByListParamDto : CorrespondentParamDto
{
    public int Index { get; set; }

    public long? DetailAccountGroupCode { get; set; }

    public long? DetailAccountCode { get; set; }

    public long DefaultCurrencyCode { get; set; }

    public bool IsAudience { get; set; }
}
