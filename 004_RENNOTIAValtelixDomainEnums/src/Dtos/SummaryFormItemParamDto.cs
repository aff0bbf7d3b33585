namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// One wage receipt taken into a summary form, with the personnel name, total and workshop it
/// carries.
/// </summary>
public class SummaryFormItemParamDto
{
    public long WageReceiptCode { get; set; }
    public string PersonnelName { get; set; }
    public decimal TotalAmount { get; set; }
    public long WorkshopCode { get; set; }
}
