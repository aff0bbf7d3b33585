/*
 * Describes one line item of a document command: local and currency amounts, tracking and
 * reference strings, and the account it posts to.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

public class DocumentItemCommandDto
{
    public int Index { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// Debit and Credit are both nullable, and nothing in this class requires either one to be set.
    /// </summary>
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }

    public string? TrackingCode { get; set; }
    public string? TrackingDate { get; set; }
        
    public decimal? CurrencyDebit { get; set; }
    public decimal? CurrencyCredit { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }

    public string? ReferenceKey { get; set; }
    public string? ReferenceTable { get; set; }

    public AccountParamDto Account { get; set; } = null!;
    public long? Code { get; set; }
}
