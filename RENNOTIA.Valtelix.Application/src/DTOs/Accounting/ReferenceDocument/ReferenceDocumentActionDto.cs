namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;

public sealed class ReferenceDocumentActionDto
{
    /// <summary>
    /// مجموع بدهکار
    /// </summary>
    public decimal SumDebit { get; set; }
    /// <summary>
    /// مجموع بستانکار
    /// </summary>
    public decimal SumCredit { get; set; }
}
